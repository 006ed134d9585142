/*
 * Sets the drink amount on this object's DrinkableProperty to 100 whenever a touch starts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RefillDrinkOnTouch : TouchEvent
{
	DrinkableProperty drinkableProperty;

	public override bool OnTouchStarted (PointerEventData eventData = null)
	{
		drinkableProperty.UpdateDrinkAmount (100);
		return false;
	}

	void Start()
	{
		drinkableProperty = GetComponent<DrinkableProperty> ();
	}
}
