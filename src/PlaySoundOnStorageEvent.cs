/*
 * Plays one clip when an interactable is stored and another when it is released, each only if
 * assigned.
 */
using UnityEngine;

public class PlaySoundOnStorageEvent : MonoBehaviour, IStorageEvent
{
	public AudioClip onStoredClip;
	public AudioClip onReleasedClip;

	void IStorageEvent.OnReleasedInteractable (Interactable interactable)
	{
		if(onReleasedClip != null)
		{
			GameManager.instance.soundKit.PlayClip(onReleasedClip);
		}
	}

	void IStorageEvent.OnStoredInteractable (Interactable interactable, bool isStart)
	{
		// Storing with isStart set plays nothing.
		if(!isStart && onStoredClip != null)
		{
			GameManager.instance.soundKit.PlayClip(onStoredClip);
		}
	}
}
