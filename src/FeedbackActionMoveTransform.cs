/*
 * Slides the target between a local position for the enabled state and one for the disabled state,
 * each with its own duration, ease and delay. Start and every tap call ToggleTransform, which
 * kills any running tween, flips the state and starts the matching move.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class FeedbackActionMoveTransform : MonoBehaviour, IFeedbackAction 
{
	public Transform target;

	[Header("On Switch Enabled")]
	[Space(12)]
	public Vector3 positionOnEnabled;
	public float tweenerTimeOnEnabled = 0.5f;
	public Ease tweenerEaseOnEnabled;
	public float tweenerDelayOnEnabled;

	[Space(12)]
	[Header("On Switch Disabled")]
	public Vector3 positionOnDisabled;
	public float tweenerTimeOnDisabled = 0.5f;
	public Ease tweenerEaseOnDisabled;
	public float tweenerDelayOnDisabled;

	[Space(12)]
	[Header("Is Enabled On Start")]
	public bool isEnabledOnStart;

	/// <summary>
	/// Kept so the next toggle can kill it, which leaves the target with only one move at a time.
	/// </summary>
	Tweener targetTweener;
	bool isEnabled;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		ToggleTransform ();
	}

	void ToggleTransform()
	{
		if (targetTweener != null) 
		{
			targetTweener.Kill ();
			targetTweener = null;
		}

		isEnabled = !isEnabled;

		if(isEnabled)
			targetTweener = target.DOLocalMove (positionOnEnabled, tweenerTimeOnEnabled).SetDelay(tweenerDelayOnEnabled).SetEase (tweenerEaseOnEnabled);
		else 
			targetTweener = target.DOLocalMove (positionOnDisabled, tweenerTimeOnDisabled).SetDelay(tweenerDelayOnDisabled).SetEase (tweenerEaseOnDisabled);
	}

	void Start()
	{
		// Inverted because ToggleTransform flips the flag first: with isEnabledOnStart true, this
		// sets false, the toggle makes it true, and the enabled move plays.
		isEnabled = !isEnabledOnStart;
		ToggleTransform ();
	}
}
