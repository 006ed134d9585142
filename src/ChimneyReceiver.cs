/*
 * Reacts to snow ice cubes and snow wood. An ice cube melts while it is dragged over this receiver
 * and stops melting when it leaves or is dropped. Dropped wood produces smoke and a fire sound and
 * is then hidden and disposed.
 */
using UnityEngine;
using ZenraNia;
using DG.Tweening;

public class ChimneyReceiver : ReceiverReaction
{
	public override bool CheckReactionConditions (Interactable interactable)
	{
		if (interactable.interactableType == InteractableType.SnowIceCube || interactable.interactableType == InteractableType.SnowWood)
			return true;
		else
			return false;
	}

	public override bool OnDragOver (Interactable interactable, bool isCapturedByOtherReceiver = false)
	{
		if (interactable.interactableType == InteractableType.SnowIceCube)
		{
			// Melting runs only while the cube hovers; OnDragExit, OnDropWithoutReaction and
			// OnDropOver each stop it.
			interactable.gameObject.GetComponent<SnowIceCube> ().StartMelting ();
			return true;
		} 
		return false;
	}

	public override void OnDragExit (Interactable interactable)
	{
		if (interactable.interactableType == InteractableType.SnowIceCube)
		{
			interactable.gameObject.GetComponent<SnowIceCube> ().StopMelting ();
		}
	}

	public override void OnDropWithoutReaction (Interactable interactable)
	{
		if (interactable.interactableType == InteractableType.SnowIceCube)
		{
			interactable.gameObject.GetComponent<SnowIceCube> ().StopMelting ();
		}
	}

	public override bool OnDropOver (Interactable interactable)
	{
		if (interactable.interactableType == InteractableType.SnowWood)
		{
			// Particles are placed in screen space, so the wood's world position is converted
			// through the main camera.
			EffectsController.instance.ShowSmokeParticles (Camera.main.WorldToScreenPoint (interactable.transform.position));
			GameManager.instance.soundKit.PlayClip (SceneSound.instance.fireStocking);

			if (interactable.disposable)
			{
				interactable.gameObject.SetActive (false);
				// The object is hidden at once and disposed one second later.
				DOVirtual.DelayedCall (1, interactable.disposable.Dispose);
			}
		}
		else if (interactable.interactableType == InteractableType.SnowIceCube)
		{
			interactable.gameObject.GetComponent<SnowIceCube> ().StopMelting ();
		}
		return false;
	}
}
