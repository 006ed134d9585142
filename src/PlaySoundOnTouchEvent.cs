/*
 * Plays a clip on touch start, looping if playInLoop is set, and stops the returned source on
 * touch end.
 */
using UnityEngine;
using ZenraNia;
using UnityEngine.EventSystems;

public class PlaySoundOnTouchEvent : TouchEvent
{
	public AudioClip clip;
	public bool playInLoop;

	AudioSource source;

	public override bool OnTouchStarted (PointerEventData eventData)
	{
		source = GameManager.instance.soundKit.PlayClip(clip, SoundKitChannel.SFX_CHANNEL);
		source.loop = playInLoop;
		return false;
	}

	public override bool OnTouchEnded (PointerEventData eventData)
	{
		if (source != null)
		{
			source.Stop ();
			// Looping is cleared so the source is not left set to loop.
			source.loop = false;
			source = null;
		}
		return false;
	}

}
