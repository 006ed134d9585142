/// <summary>
/// An item that reacts when dragged over or dropped on a character's body part. When the dragged item
/// reaches a body part it asks CheckReactionConditions, and only after a true answer it sends the drag,
/// exit and drop calls for that part.
/// </summary>
public class CharacterInteraction : InteractableProperty
{
    /// <summary>
    /// Whether the character should look at the item while it is held near.
    /// </summary>
    public virtual bool shouldCharacterLook { get; protected set; } = true;

    public virtual bool CheckReactionConditions(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        return false;
    }

    public virtual void OnDragOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart, bool isCapturedByOtherInteractable = false)
    {
    }

    public virtual void OnDragExitCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
    }

    /// <summary>
    /// True when the drop was taken, so the item is not left in the location.
    /// </summary>
    public virtual bool OnDropOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        return false;
    }
}
