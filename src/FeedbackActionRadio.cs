/*
 * Each tap starts the musical-note particles, plays the short clip if one is set, and stops the
 * particles nine seconds later on a timer that ignores time scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class FeedbackActionRadio : MonoBehaviour, IFeedbackAction 
{
	public ParticleSystem musicalNotesParticles;
	public AudioClip shortMusicClip;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		musicalNotesParticles.Play ();

		if (shortMusicClip != null)
			GameManager.instance.soundKit.PlayClip (shortMusicClip);
		
		DOVirtual.DelayedCall (9f, () => 
			{
				StopMusicalNotes();
			}, true);
	}

	void StopMusicalNotes()
	{
		musicalNotesParticles.Stop ();
	}
}
