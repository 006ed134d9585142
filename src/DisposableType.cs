/*
 * Kinds of disposable item: packaging, paper or organic.
 */
using DG.Tweening;
using ZenraNia;
using UnityEngine;

public enum DisposableType {
	Packaging,
	Paper,
	Organic
}
