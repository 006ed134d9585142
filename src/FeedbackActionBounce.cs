/*
 * On tap, plays the tap sound if enabled, shows tap particles at the pointer position and gives
 * the target a squash-and-stretch bounce.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class FeedbackActionBounce : MonoBehaviour, IFeedbackAction
{
	public Transform target;
	public bool playFeedbackSound = true;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		// Play sound
		if (playFeedbackSound)
			GameManager.instance.soundKit.PlayClip(SceneSound.instance.OnTapSound, ZenraNia.SoundKitChannel.SFX_CHANNEL);

		// Instantiate particles
		EffectsController.instance.ShowTapParticles (eventData.position);

        // Squashing to 1.2, 0.8, 1.2 gives the elastic ease back toward unit scale room to
        // overshoot and wobble.
        target.localScale = new Vector3(1.2f, 0.8f, 1.2f);
        target.DOScale(Vector3.one, 0.5f)
            .SetEase(Ease.OutElastic);
	}
}
