/*
 * States a forest bear moves through, from sleeping to eating.
 */
using DG.Tweening;
using ZenraNia;
using UnityEngine;

public enum ForestBearState {
	Sleeping,
	LookingAround,
	Stretching,
	OpeningMouth,
	Eating,
	ClosingMouth
}
