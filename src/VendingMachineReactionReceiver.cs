/*
 * Accepts only disposable OrangeBottle interactables, and only while nothing is pending. Dropping
 * the accepted bottle shows smoke at the receiver's position, disposes the bottle and clears the
 * pending slot.
 */
using UnityEngine;

public class VendingMachineReactionReceiver : ReceiverReaction {
	public override bool CheckReactionConditions (Interactable interactable) {
		// The Interactable must be a disposable orange bottle
		if (interactableToReact == null && interactable.disposable && interactable.interactableType == InteractableType.OrangeBottle) {
			return true;
		}
		return false;
	}

	public override bool OnDropOver (Interactable interactable) {
		if (interactableToReact == interactable) {
			EffectsController.instance.ShowSmokeParticlesInWorldPosition (transform.position);

			interactable.disposable.Dispose ();
			interactableToReact = null;
			return true;
		}
		return false;
	}
}
