using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Class that defines the behaviour of the Beach Parrot interactable element.
/// </summary>
public class BeachParrot : MonoBehaviour, IPointerClickHandler
{
    public Animator parrotAnimator;
    public ParticleSystem parrotFeathers;

    private Sequence randomParrotMovementSequence;

    private bool allowTap = true;

    /// <summary>
    /// Sets a random trigger for the parrot among the 3 different animations.
    /// </summary>
    public void SetRandomTrigger()
    {
        string triggerName = "LookAround";

        // Random.Range with ints excludes the upper bound, so 0, 1 and 2 are equally likely and 0
        // keeps the default trigger.
        switch (Random.Range(0, 3))
        {
            case 1: triggerName = "MoveHead"; break;
            case 2: triggerName = "StretchWing"; break;
        }

        // The trigger is picked when the chain is built, so the choice is fixed for this interval
        // and re-rolled on the next call.
        randomParrotMovementSequence = DOTween.Sequence().AppendInterval(Random.Range(10f, 20f)).AppendCallback(() =>
        {
            parrotAnimator.SetTrigger(triggerName);
        }).AppendCallback(SetRandomTrigger);
    }

    /// <summary>
    /// Performs the parrot's animation, particle, cooldown and sound on user tap.
    /// </summary>
    /// <param name="eventData">Pointer event data.</param>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (allowTap)
        {
            allowTap = false;
            KillSequence();

            parrotAnimator.SetTrigger("Fly");
            parrotFeathers.Play();
            // This restore sequence is not stored, so KillSequence and OnDisable do not stop it;
            // after one second it re-enables taps and starts a new idle chain.
            DOTween.Sequence().AppendInterval(1f).AppendCallback(() =>
            {
                allowTap = true;
                SetRandomTrigger();
            });
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.beachParrot);
        }
    }

    /// <summary>
    /// Destroys the random parrot movement sequence.
    /// </summary>
    private void KillSequence()
    {
        if (randomParrotMovementSequence != null)
        {
            randomParrotMovementSequence.Kill(false);
        }
    }

    /// <summary>
    /// Performs the random parrot movement sequence.
    /// </summary>
    private void OnEnable()
    {
        SetRandomTrigger();
    }

    /// <summary>
    /// Disposes the random parrot movement sequence.
    /// </summary>
    private void OnDisable()
    {
        KillSequence();
    }
}
