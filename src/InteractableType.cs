/*
 * Categories an Interactable can have; for example, the vending machine receiver accepts only
 * OrangeBottle.
 */
using DG.Tweening;
using ZenraNia;
using UnityEngine;

public enum InteractableType {
	Generic,
	Character,
	Clothes,
	Paper,
	WateringCan,
	PaintBrush,
	WoodTool,
	Book,
	SnowHammer,
	SnowIceCube,
	SnowWood,
	ATMMoney,
	PlantSeed,
	LabColoredFlasket,
	RestRoomMop,
	ToiletPaper,
	Fruit,
	ToiletPaperRoll,
	JamApricot,
	JamStrawberry,
	BathroomSponge,
	ToyStoreGift,
	OrangeBottle,
}
