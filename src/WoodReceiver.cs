/*
 * Accepts only snow wood, never reacts while it is dragged over, and disposes dropped wood that
 * has a disposable component.
 */
using UnityEngine;

public class WoodReceiver : ReceiverReaction
{
	public override bool CheckReactionConditions (Interactable interactable)
	{
		if (interactable.interactableType == InteractableType.SnowWood)
			return true;
		else
			return false;
	}

	public override bool OnDragOver (Interactable interactable, bool isCapturedByOtherReceiver = false)
	{
		return false;
	}

	public override bool OnDropOver (Interactable interactable)
	{
		// The disposable check uses Unity's object-to-bool test, so a missing component skips
		// disposal.
		if (interactable.interactableType == InteractableType.SnowWood && interactable.disposable)
		{
			interactable.disposable.Dispose ();
		}
		return false;
	}
}
