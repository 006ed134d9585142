/*
 * Squashes a hive on each tap and, after three taps, drops it to the ground with bees, sounds and
 * a timed reset. Taps are ignored while it lies on the ground.
 */
using DG.Tweening;
using ZenraNia;
using UnityEngine;
using UnityEngine.EventSystems;

public class ForestHiveFeedbackAction : MonoBehaviour, IFeedbackAction
{
	public Transform target;
	public ParticleSystem bees;

	private bool isHiveOnGround;
	private int numTaps;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		if (isHiveOnGround)
			return;

		GameManager.instance.soundKit.PlayClip(SceneSound.instance.hiveOnTap);

		if (numTaps > 3)
		{
			HiveFall(); 
			return;
		}

		GameManager.instance.soundKit.PlayClip(SceneSound.instance.hiveOnTap, SoundKitChannel.SFX_CHANNEL);
		EffectsController.instance.ShowTapParticles(eventData.position);

		target.localScale = new Vector3(1.2f, 0.8f, 1.2f);
		target.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutElastic);

		numTaps++;
		// Worked count: the first and second taps only squash the hive; the third raises numTaps
		// to 3 and triggers the fall.
		if (numTaps > 2)
		{
			numTaps = 0; 
			HiveFall();
		}
	}

	private void HiveFall()
	{
		isHiveOnGround = true;

		bees.Play();
		
		target.DOLocalMoveY(-2.4f, 1.0f).SetEase(Ease.OutBounce);
		target.DOLocalRotate(new Vector3(35f, 0f, 50f), 1.0f);

		DOVirtual.DelayedCall(0.4f, PlayFallSound);
		DOVirtual.DelayedCall(0.7f, PlayBeesSound);

		// The hive is put back five seconds after the fall, and taps stay blocked until its pop-in
		// scale finishes and ResetTap runs.
		DOVirtual.DelayedCall(5, HiveReset);
	}

	private void PlayFallSound()
	{
		GameManager.instance.soundKit.PlayClip(SceneSound.instance.hiveOnFall, SoundKitChannel.SFX_CHANNEL);
	}

	private void PlayBeesSound()
	{
		GameManager.instance.soundKit.PlayClip(SceneSound.instance.hiveWithBees, SoundKitChannel.SFX_CHANNEL);
	}

	private void HiveReset()
	{
		EffectsController.instance.ShowSmokeParticles(Camera.main.WorldToScreenPoint(target.position));

		// Position and rotation return to the resting pose before the squashed scale bounces back
		// to one.
		target.localRotation = Quaternion.Euler(Vector2.zero);
		target.localPosition = Vector3.zero;

		target.localScale = new Vector3(0.8f, 0.6f, 0.8f);
		target.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutElastic).OnComplete(ResetTap);

		GameManager.instance.soundKit.PlayClip(SceneSound.instance.smokeBurst);
	}

	private void ResetTap()
	{
		numTaps = 0;
		isHiveOnGround = false;
	}

	private void OnEnable()
	{
		// Re-enabling restores the resting pose and tap state, so the hive comes back upright and
		// tappable wherever a fall left it.
		target.localRotation = Quaternion.Euler(Vector2.zero);
		target.localPosition = Vector3.zero;
		target.localScale = Vector3.one;
		numTaps = 0;
		isHiveOnGround = false;
	}
}
