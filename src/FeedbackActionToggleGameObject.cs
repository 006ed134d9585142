/*
 * Each tap shows or hides the target; Start inverts the flag so its first toggle leaves the target
 * active exactly when activeOnStart is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FeedbackActionToggleGameObject : MonoBehaviour, IFeedbackAction 
{
	public GameObject target;
	public bool activeOnStart;

	bool isGameObjectActive;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		ToggleGameObject ();
	}

	void ToggleGameObject()
	{
		isGameObjectActive = !isGameObjectActive;
		target.SetActive (isGameObjectActive);
	}

	void Start()
	{
		isGameObjectActive = !activeOnStart;
		ToggleGameObject ();
	}
}
