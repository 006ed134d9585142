using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Class that defines the behaviour of the Beach Crab interactable element.
/// </summary>
public class BeachCrab : MonoBehaviour, IPointerClickHandler
{
    public Animator crabAnimator;
    public ParticleSystem sandParticles;

    private Sequence randomCrabMovementSequence;

    private bool allowTap = true;

    /// <summary>
    /// Sets a random trigger for the crab and iterates.
    /// </summary>
    public void SetRandomTrigger()
    {
        // Each run schedules the next one from its own last callback, so the crab keeps moving
        // every 10 to 20 seconds until KillSequence stops the chain.
        randomCrabMovementSequence = DOTween.Sequence().AppendInterval(Random.Range(10f, 20f)).AppendCallback(() =>
        {
            crabAnimator.SetTrigger("RandomMove");
        }).AppendCallback(SetRandomTrigger);
    }

    /// <summary>
    /// Performs the crab's animation, particle, cooldown and delayed sound on user tap.
    /// </summary>
    /// <param name="eventData">Pointer event data.</param>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (allowTap)
        {
            allowTap = false;
            // The idle chain is killed so a random move cannot interrupt the tap animation;
            // RestoreTap starts a fresh chain later.
            KillSequence();

            crabAnimator.SetTrigger("OnTap");
            sandParticles.Play();
            // Taps are ignored for 3 seconds, and the idle chain only resumes once the cooldown
            // ends.
            DOVirtual.DelayedCall(3f, RestoreTap);
            // The crab sound is delayed 0.3 seconds so it lands after the tap animation starts,
            // while the generic tap sound plays at once.
            DOVirtual.DelayedCall(0.3f, PlayCrabSound);
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.OnTapSound);
        }
    }

    /// <summary>
    /// Restores the tap cooldown and sets a random trigger.
    /// </summary>
    private void RestoreTap()
    {
        allowTap = true;

        SetRandomTrigger();
    }

    /// <summary>
    /// Plays the crab sound clip.
    /// </summary>
    private void PlayCrabSound()
    {
        GameManager.instance.soundKit.PlayClip(SceneSound.instance.treeLeaves);
    }

    /// <summary>
    /// Destroys the random crab movement sequence.
    /// </summary>
    private void KillSequence()
    {
        if (randomCrabMovementSequence != null)
        {
            randomCrabMovementSequence.Kill(false);
        }
    }

    /// <summary>
    /// Performs the random crab movement sequence.
    /// </summary>
    private void OnEnable()
    {
        // A cooldown that ended while disabled has started a chain already.
        KillSequence();
        SetRandomTrigger();
    }

    /// <summary>
    /// Disposes the random crab movement sequence.
    /// </summary>
    private void OnDisable()
    {
        KillSequence();
    }
}
