/*
 * Drink flavours, from water and coffee to fruit and nut drinks.
 */
using UnityEngine;

public enum DrinkType {
	Water,
	Coffee,
	Tea,
	Orange,
	Lemon,
	Banana,
	Apple,
	Strawberry,
	Pear,
	Almond,
	Cocoa,
	Coconut
}
