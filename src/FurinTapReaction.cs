using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Class that defines the behaviour of the Furin player feedback on trigger.
/// </summary>
public class FurinTapReaction : MonoBehaviour, IFeedbackAction
{
    public AnimationCurve easeAnim;

    /// <summary>
    /// Performs the shaking furin animation on user tap with some success particles.
    /// </summary>
    void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
    {
        // A quick 0.1 second swing to -15 degrees, then a one-second return shaped by easeAnim
        // once the swing ends.
        transform.DOLocalRotate(new Vector3(0, 0, - 15), 0.1f).SetDelay(0);
        transform.DOLocalRotate(Vector3.zero, 1f).SetDelay(0.1f).SetEase(easeAnim);

        // Particles appear 0.8 units below the furin's pivot, converted to screen space for the UI
        // effect.
        EffectsController.instance.ShowSuccessParticles(Camera.main.WorldToScreenPoint(transform.position - new Vector3(0f, 0.8f, 0f)));
    }
}
