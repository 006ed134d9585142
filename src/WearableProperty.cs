using UnityEngine;

/// <summary>
/// An item a character can hold or wear. CharacterProperty.OnDropInteractable puts it on; it comes off
/// when swapped for another item, or when a drag on the limb pulls it off.
/// </summary>
public class WearableProperty : InteractableProperty
{
    private CharacterProperty wearer;
    private CharacterBodyPart wornBodyPart;

    /// <summary>
    /// A null parent leaves the item where it is. Its touch detector is off while worn, so a touch there
    /// reaches the limb under it.
    /// </summary>
    public void OnWearing(CharacterProperty character, Transform newParent, CharacterBodyPart bodyPart)
    {
        wearer = character;
        wornBodyPart = bodyPart;

        if (newParent != null)
        {
            transform.SetParent(newParent);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }
        interactable.touchDetector.SetActive(false);

        foreach (IWearableEvents wearableEvent in GetComponents<IWearableEvents>())
        {
            wearableEvent.OnWearing(character);
        }
    }

    /// <summary>
    /// A swapped item is left in the current location; one pulled off stays with the drag that follows.
    /// </summary>
    public void ReleaseFromWearing(bool isSwapped)
    {
        CharacterProperty character = wearer;
        wearer = null;

        interactable.touchDetector.SetActive(true);
        character.OnReleasedWearable(wornBodyPart);

        if (isSwapped)
        {
            interactable.DropInActualLocation();
        }
        else
        {
            transform.SetParent(SceneLocationController.instance.actualLocation.interactablesGroup);
        }

        foreach (IWearableEvents wearableEvent in GetComponents<IWearableEvents>())
        {
            wearableEvent.OnReleaseFromWearing(character);
        }
    }
}
