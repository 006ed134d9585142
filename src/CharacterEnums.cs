/*
 * Enums for a character's age group, body part, gender and current state, shared by character
 * code.
 */
using DG.Tweening;
using ZenraNia;
using UnityEngine;

public enum CharacterAge {
	None,
	Adult,
	Teen,
	Kid,
	Baby
}

public enum CharacterBodyPart {
	None,
	LeftArm,
	RightArm,
	Head,
	WholeBody,
	BodyTop,
	BodyBottom,
	Face
}

public enum CharacterGender {
	Undefined,
	Male,
	Female
}

public enum CharacterState {
	Idle,
	Seated,
	LyingDown,
	InSelectionBar,
	ChangingClothes,
	OpeningMouth,
	Eating,
	Drinking,
	SeatedHappy
}
