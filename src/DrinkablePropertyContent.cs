using UnityEngine;

/// <summary>
/// Marks the liquid inside a drinkable item; DrinkableProperty finds it on its object.
/// </summary>
public class DrinkablePropertyContent : MonoBehaviour
{
}
