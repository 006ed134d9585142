/*
 * Each tap plays the next clip after the delay, on a timer that ignores time scale, and cycles
 * back to the first clip; clips must not be empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class FeedbackActionPlayClip : MonoBehaviour, IFeedbackAction {

	public AudioClip[] clips;
	public float delay;

	int clipNum;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
    {
		DOVirtual.DelayedCall (delay, () => 
			{
				PlayClip();
			}, true);
    }

    void PlayClip()
	{
		// Play Sound
		GameManager.instance.soundKit.PlayClip(clips[clipNum], ZenraNia.SoundKitChannel.SFX_CHANNEL);

		// Set next audio clip index
		clipNum += 1;

		// With three clips, the index runs 0, 1, 2 and then wraps to 0.
		if (clipNum >= clips.Length)
			clipNum = 0;
	}
}
