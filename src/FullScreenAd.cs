/*
 * Serializable data for one full-screen ad: its app id, sprite and name.
 */
using System;
using UnityEngine;

[Serializable]
public struct FullScreenAd {
	public string appId;
	public Sprite adSprite;
	public string adName;
}
