/*
 * Sends a click to every IFeedbackAction component on the same object, gathered once in Awake.
 * Further clicks are ignored until cooldownTime has passed, on a timer that ignores time scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class TapReaction : MonoBehaviour, IPointerClickHandler 
{
	IFeedbackAction[] feedbackActions;
	bool isPlayingFeedback;

    public float cooldownTime = 1f;

	void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
	{
		if (isPlayingFeedback)
			return;

		isPlayingFeedback = true;
		foreach (IFeedbackAction feedbackAction in feedbackActions) 
		{
			feedbackAction.PlayFeedbackAction (eventData);
		}

		DOVirtual.DelayedCall (cooldownTime, () => 
			{
				EndCooldown();
			}, true);
	}

	void EndCooldown()
	{
		isPlayingFeedback = false;
	}

	void Awake()
	{
		feedbackActions = GetComponents<IFeedbackAction>();
	}
}
