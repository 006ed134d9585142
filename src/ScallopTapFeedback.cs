using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Class that defines the behaviour of the Scallop player feedback on trigger.
/// </summary>
public class ScallopTapFeedback : MonoBehaviour, IFeedbackAction
{
    public Transform scallopTop;
    public Transform scallopBottom;
    public ParticleSystem particles;

    private bool isScallopOpen = false;

    /// <summary>
    /// Performs the closing/opening scallop animation on user tap with some success particles.
    /// </summary>
    void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
    {
        // Toggled first, so each tap flips the state and the first tap opens the shell.
        isScallopOpen = !isScallopOpen;
        
        if(isScallopOpen)
        {
            particles.Play();
            // The bottom squashes for 0.1 seconds, then springs back while the top opens to 40
            // degrees with the same delay.
            scallopBottom.DOScale(new Vector3(1.1f, 0.8f, 1.1f), .1f).SetDelay(0);
            scallopBottom.DOScale(Vector3.one, 0.2f).SetDelay(0.1f).SetEase(Ease.OutBack);
            scallopTop.DOLocalRotate(new Vector3(40f, 0, 0), 0.2f).SetDelay(0.1f).SetEase(Ease.OutBack);
        }
        else
        {
            // Closing rotates the top at once while the bottom stretches and springs back after
            // 0.15 seconds.
            scallopTop.DOLocalRotate(Vector3.zero, 0.2f).SetEase(Ease.InBack);
            scallopBottom.DOScale(new Vector3(0.8f, 1.1f, 0.8f), .1f);
            scallopBottom.DOScale(Vector3.one, 0.2f).SetDelay(0.15f).SetEase(Ease.OutBack);            
        }
    }
}
