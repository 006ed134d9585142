using UnityEngine;

/// <summary>
/// A drop target. A dragged Interactable calls OnDragEnter when it comes over the receiver, OnDragOver at
/// each drag step and OnDragExit when it leaves; on a drop, receivers get OnDropOver until one takes the
/// item, the rest OnDropWithoutReaction.
/// </summary>
public class ReceiverReaction : MonoBehaviour
{
    /// <summary>
    /// The interactable whose reaction conditions were met; subclasses may also set and clear it.
    /// </summary>
    protected Interactable interactableToReact;

    /// <summary>
    /// A true CheckReactionConditions makes the interactable the one to react to.
    /// </summary>
    public bool OnDragEnter(Interactable interactable)
    {
        if (CheckReactionConditions(interactable))
        {
            interactableToReact = interactable;
            return true;
        }
        return false;
    }

    public virtual bool CheckReactionConditions(Interactable interactable)
    {
        return false;
    }

    /// <summary>
    /// True captures the item for this step; later receivers are told through isCapturedByOtherReceiver.
    /// </summary>
    public virtual bool OnDragOver(Interactable interactable, bool isCapturedByOtherReceiver = false)
    {
        return false;
    }

    public virtual void OnDragExit(Interactable interactable)
    {
        ForgetInteractable(interactable);
    }

    /// <summary>
    /// True when the receiver took the dropped item.
    /// </summary>
    public virtual bool OnDropOver(Interactable interactable)
    {
        return false;
    }

    public virtual void OnDropWithoutReaction(Interactable interactable)
    {
        ForgetInteractable(interactable);
    }

    private void ForgetInteractable(Interactable interactable)
    {
        if (interactableToReact == interactable)
        {
            interactableToReact = null;
        }
    }
}
