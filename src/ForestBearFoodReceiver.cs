/// <summary>
/// Class that controls the behaviour when an interactable element is dragged over, released or exit of the forest bear, to perform the proper reaction.
/// </summary>
public class ForestBearFoodReceiver : ReceiverReaction
{
    public ForestBear forestBear;

    /// <summary>
    /// Default method that calls ot the forest bear for a correct food reaction.
    /// </summary>
    /// <param name="interactable">Interactable that's being reacted.</param>
    /// <returns></returns>
    public override bool CheckReactionConditions(Interactable interactable)
    {
        // Only items that are both edible and disposable count as food; the bear later disposes
        // them.
        if(interactable.edible && interactable.disposable)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// When the food is dragged over the bear's mouth.
    /// </summary>
    /// <param name="interactable">Interactable that's being reacted.</param>
    /// <param name="isCapturedByOtherReceiver">Boolean that defines if the interactable has been captured by another receiver.</param>
    /// <returns></returns>
    public override bool OnDragOver(Interactable interactable, bool isCapturedByOtherReceiver = false)
    {
        // Only the interactable this receiver chose reacts, so other items dragged past are
        // ignored.
        if (interactable == interactableToReact)
        {
            forestBear.OnFoodEntered();
        }

        // Returns false even when reacting, so the drop itself is still handled in OnDropOver.
        return false;
    }

    /// <summary>
    /// When food's drag exits the bear's mouth.
    /// </summary>
    /// <param name="interactable">Interactable that's being reacted.</param>
    public override void OnDragExit(Interactable interactable)
    {
        if (interactable == interactableToReact)
        {
            forestBear.OnFoodExited();
        }
    }

    /// <summary>
    /// When the food is released over the bear's mouth.
    /// </summary>
    /// <param name="interactable">Interactable that's being reacted.</param>
    /// <returns></returns>
    public override bool OnDropOver(Interactable interactable)
    {
        if (interactable == interactableToReact)
        {
            // Returns true even if the bear is not in its opening-mouth state and the food is not
            // eaten.
            forestBear.OnFoodReleased(interactable.disposable);
            return true;
        }

        return false;
    }

    /// <summary>
    /// When the food is released without reaction over the bear's mouth.
    /// </summary>
    /// <param name="interactable">Interactable that's being reacted.</param>
    public override void OnDropWithoutReaction(Interactable interactable)
    {
        if (interactable == interactableToReact)
        {
            forestBear.OnFoodExited();
        }
    }
}
