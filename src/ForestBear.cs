using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Class that defines the behaviour of the forest bear and handles states with sound.
/// </summary>
public class ForestBear : MonoBehaviour, IPointerClickHandler
{
    public Animator bearAnimator;

    private ForestBearState actualBearState;
    private bool isFoodOnMouth = false;
    private Sequence randomBearMovementSequence;
    private AudioSource openMouthSource;

    /// <summary>
    /// Sets the bear's animation for opening the mouth when a food is dragged over.
    /// </summary>
    public void OnFoodEntered()
    {
        // Food only opens the mouth while the bear sleeps; the trigger fires once per entry until
        // OnFoodExited clears the flag.
        if (actualBearState == ForestBearState.Sleeping)
        {
            if (!isFoodOnMouth)
            {
                bearAnimator.SetTrigger("OpenMouth");
                isFoodOnMouth = true;
            }

            bearAnimator.SetBool("IsFoodOnMouth", isFoodOnMouth);
        }
    }
    
    /// <summary>
    /// Sets the bear's animation for closing the mouth when a food is dropped over.
    /// </summary>
    public void OnFoodExited()
    {
        isFoodOnMouth = false;

        bearAnimator.SetBool("IsFoodOnMouth", isFoodOnMouth);
    }

    /// <summary>
    /// Sets the bear's animation for eating food when a food is released dragged over and disposes it.
    /// </summary>
    /// <param name="interactableDisposable">Interactable element disposed by the bear.</param>
    public void OnFoodReleased(DisposableProperty interactableDisposable)
    {
        // Eating only happens while the animator reports the opening-mouth state, so food dropped
        // at other times is left alone.
        if (actualBearState == ForestBearState.OpeningMouth)
        {
            // Smoke is shown at the food's screen position before it is disposed.
            EffectsController.instance.ShowSmokeParticles(Camera.main.WorldToScreenPoint(interactableDisposable.transform.position));

            interactableDisposable.Dispose();

            bearAnimator.SetTrigger("Eat");

            isFoodOnMouth = false;
        }
    }

    /// <summary>
    /// Sets the bear's state machine for starting a random bear animation through a sequence and play the proper sounds.
    /// </summary>
    /// <param name="newState">New bear's status.</param>
    public void SetBearState(ForestBearState newState)
    {
        // Every state change cancels any pending wake-up so only one timer is active.
        if (randomBearMovementSequence != null)
        {
            randomBearMovementSequence.Kill(false);
        }

        actualBearState = newState;
        switch (newState)
        {
            case ForestBearState.LookingAround:
                GameManager.instance.soundKit.PlayClip(SceneSound.instance.bearLookSides);
                break;
            case ForestBearState.OpeningMouth:
                // The returned source is kept so later states can stop the open-mouth sound early.
                openMouthSource = GameManager.instance.soundKit.PlayClip(SceneSound.instance.bearOpensMouth);
                break;
            case ForestBearState.ClosingMouth:
                if (openMouthSource != null)
                {
                    openMouthSource.Stop();
                }
                break;
            case ForestBearState.Eating:
                GameManager.instance.soundKit.PlayClip(SceneSound.instance.bearEatsAndSleeps);
                if (openMouthSource != null)
                {
                    openMouthSource.Stop();
                }
                break;
        }

        // Each state restarts the 20 to 30 second timer before the bear is triggered to wake.
        randomBearMovementSequence = DOTween.Sequence().AppendInterval(Random.Range(20f, 30f)).AppendCallback(() =>
        {
            bearAnimator.SetTrigger("WakeUp");
        });
    }

    /// <summary>
    /// Performs the proper reaction when player taps over the bear.
    /// </summary>
    /// <param name="eventData">Pointer event data.</param>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (actualBearState == ForestBearState.Sleeping)
        {
            bearAnimator.SetTrigger("OnTap");
        }
    }

    #region Monobehaviour
    private void OnEnable()
    {
        // Entering through SetBearState starts the wake-up timer straight away.
        SetBearState(ForestBearState.Sleeping);

        isFoodOnMouth = false;
    }

    private void OnDisable()
    {
        if (randomBearMovementSequence != null)
        {
            randomBearMovementSequence.Kill(false);
        }
    }
    #endregion
}
