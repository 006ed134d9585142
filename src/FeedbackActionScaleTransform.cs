/*
 * Scales the target between an enabled and a disabled scale, each with its own duration, ease and
 * delay; Start and each tap go through ToggleTransformScale.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class FeedbackActionScaleTransform : MonoBehaviour, IFeedbackAction 
{
	public Transform target;

	[Space(12)]
	[Header("On Switch Enabled")]
	public Vector3 scaleOnEnabled = Vector3.one;
	public float tweenerTimeOnEnabled = 0.5f;
	public Ease tweenerEaseOnEnabled;
	public float tweenerDelayOnEnabled;

	[Space(12)]
	[Header("On Switch Disabled")]
	public Vector3 scaleOnDisabled = Vector3.one;
	public float tweenerTimeOnDisabled = 0.5f;
	public Ease tweenerEaseOnDisabled;
	public float tweenerDelayOnDisabled;

	[Space(12)]
	[Header("Is Enabled On Start")]
	public bool isEnabledOnStart;

	Tweener targetTweener;
	bool isEnabled;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		ToggleTransformScale ();
	}

	void ToggleTransformScale()
	{
		// Killing the previous tween lets a quick second tap reverse from the current scale
		// instead of fighting the first tween.
		if (targetTweener != null) 
		{
			targetTweener.Kill ();
			targetTweener = null;
		}

		isEnabled = !isEnabled;

		if(isEnabled)
			targetTweener = target.DOScale (scaleOnEnabled, tweenerTimeOnEnabled).SetDelay(tweenerDelayOnEnabled).SetEase (tweenerEaseOnEnabled);
		else 
			targetTweener = target.DOScale (scaleOnDisabled, tweenerTimeOnDisabled).SetDelay(tweenerDelayOnDisabled).SetEase (tweenerEaseOnDisabled);
	}

	void Start()
	{
		// Inverted because the toggle flips it first: isEnabledOnStart true becomes false here and
		// then true, so the enabled scale plays.
		isEnabled = !isEnabledOnStart;
		ToggleTransformScale ();
	}
}
