/*
 * Tags a fruit object with its drink type.
 */
using UnityEngine;

public class Fruit : MonoBehaviour
{
    public DrinkType drinkType;
}
