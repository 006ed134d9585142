/*
 * Enums for a storable item's size class and its specific kind, from generic items to snowman
 * parts and dishes.
 */
using System;
using DG.Tweening;
using ZenraNia;
using UnityEngine;

public enum StorableSize {
	Null,
	Book,
	Small,
	Medium,
	Large,
	ExtraLarge,
	Costume
}

public enum StorableType {
	Generic,
	FireExtinguisher,
	Guitar,
	ToyStorePlush,
	SnowmanLeftArm,
	SnowmanRightArm,
	SnowmanHead,
	Console,
	Keycard,
	RestaurantDish,
	RestaurantCake,
	Luggage,
	LobbyMagazine,
	Duster,
	IcyPole
}
