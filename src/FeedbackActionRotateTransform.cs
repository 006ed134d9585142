/*
 * Rotates the target between an enabled and a disabled local rotation, each with its own duration,
 * ease, delay and rotate mode. Start and each tap go through ToggleTransform, which kills any
 * running tween, flips the state and starts the new rotation. Taps also play the drag sound when
 * playSoundOnTap is set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class FeedbackActionRotateTransform : MonoBehaviour, IFeedbackAction 
{
	public Transform target;

	[Space(12)]
	[Header("On Switch Enabled")]
	public Vector3 rotationOnEnabled;
	public float tweenerTimeOnEnabled = 0.5f;
	public Ease tweenerEaseOnEnabled;
	public float tweenerDelayOnEnabled;
	public RotateMode rotateModeOnEnabled;

    [Space(12)]
    [Header("On Switch Disabled")]
	public Vector3 rotationOnDisabled;
	public float tweenerTimeOnDisabled = 0.5f;
	public Ease tweenerEaseOnDisabled;
	public float tweenerDelayOnDisabled;
    public RotateMode rotateModeOnDisabled;

	[Header("Is Enabled On Start")]
	[Space(12)]
    public bool isEnabledOnStart;

	[Space(12)]
	[Header("Play Sound On Tap")]
	public bool playSoundOnTap = true;

    Tweener targetTweener;
	bool isEnabled;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		ToggleTransform ();
	}

	/// <summary>
	/// isStart is true only for the call from Start, so the first rotation plays with no sound.
	/// </summary>
	void ToggleTransform(bool isStart = false)
	{
		if (targetTweener != null) 
		{
			targetTweener.Kill ();
			targetTweener = null;
		}

		isEnabled = !isEnabled;

		// Toggle rotation
		if(isEnabled)
			targetTweener = target.DOLocalRotate (rotationOnEnabled, tweenerTimeOnEnabled, rotateModeOnEnabled).SetDelay(tweenerDelayOnEnabled).SetEase (tweenerEaseOnEnabled);
		else 
			targetTweener = target.DOLocalRotate (rotationOnDisabled, tweenerTimeOnDisabled, rotateModeOnDisabled).SetDelay(tweenerDelayOnDisabled).SetEase (tweenerEaseOnDisabled);

		if (isStart == false && playSoundOnTap) 
		{
			GameManager.instance.soundKit.PlayClip(SceneSound.instance.OnDrag);
		}
	}

	void Start()
	{
		// Inverted because ToggleTransform flips the flag before it picks the target rotation.
		isEnabled = !isEnabledOnStart;
		ToggleTransform (true);
	}
}
