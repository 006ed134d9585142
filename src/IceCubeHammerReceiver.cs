/*
 * Melts the linked ice cube while a hammer is held over it. The reaction check itself starts the
 * hammer particles and the melting, and drag exit or any drop stops both.
 */
using UnityEngine;
using ZenraNia;
using DG.Tweening;

public class IceCubeHammerReceiver : ReceiverReaction
{
	public SnowIceCube snowIceCube;

	public override bool CheckReactionConditions (Interactable interactable)
	{
		// There is no reaction once the cube's content has been released, so the hammer has no
		// effect after that.
		if (interactable.interactableType == InteractableType.SnowHammer && !snowIceCube.isContentReleased)
		{
			interactable.GetComponent<HammerParticles>().PlayParticles();
			snowIceCube.StartMelting ();
			return true;
		}
		else
			return false;
	}

	public override void OnDragExit (Interactable interactable)
	{
		if (interactable.interactableType == InteractableType.SnowHammer)
		{
			CancelMelting (interactable);
		}
	}
		
	public override bool OnDropOver (Interactable interactable)
	{
		if (interactable.interactableType == InteractableType.SnowHammer)
		{
			CancelMelting (interactable);
		}
		return false;
	}

	public override void OnDropWithoutReaction (Interactable interactable)
	{
		if (interactable.interactableType == InteractableType.SnowHammer)
		{
			CancelMelting (interactable);
		}
	}

	/// <summary>
	/// Expects the hammer to carry a HammerParticles component.
	/// </summary>
	private void CancelMelting(Interactable hammerInteractable)
	{
		hammerInteractable.GetComponent<HammerParticles>().StopParticles();
		snowIceCube.StopMelting ();
	}
}
