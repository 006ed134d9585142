/// <summary>
/// Class that defines the behaviour of the extinguiser or snow cube when dragged over a forest mushroom or disposing the snow ball.
/// </summary>
public class ForestExtinguiserReaction : ReceiverReaction
{
    public ForestFire forestFire;

    /// <summary>
    /// Default method that starts cooking a mushroom or accepts a snow ice cube depending on what's dragged over.
    /// </summary>
    /// <param name="interactable">Interactable that's being reacted.</param>
    /// <returns></returns>
    public override bool CheckReactionConditions(Interactable interactable)
    {
        // Mushrooms start cooking as soon as they are checked against the fire, before any
        // drag-over call.
        if(interactable.gameObject.GetComponent<ForestMushroom>() != null)
        {
            interactable.gameObject.GetComponent<ForestMushroom>().StartCooking();
            return true;
        }

        // Ice cubes are accepted here but only start melting in OnDragOver.
        if(interactable.interactableType == InteractableType.SnowIceCube)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Performs fire extinguisher's reaction or starts melting a snow ice cube.
    /// </summary>
    /// <param name="interactable">Interactable that's being reacted.</param>
    /// <param name="isCapturedByOtherReceiver">Boolean that defines if the interactable has been captured by another receiver.</param>
    /// <returns></returns>
    public override bool OnDragOver(Interactable interactable, bool isCapturedByOtherReceiver = false)
    {
        // Extinguishers call the fire and still return false; only the ice cube returns true.
        if(interactable.storable && interactable.storable.storableType == StorableType.FireExtinguisher)
        {
            forestFire.OnDragExtinguisher();
        }
        else if(interactable.interactableType == InteractableType.SnowIceCube)
        {
            interactable.gameObject.GetComponent<SnowIceCube>().StartMelting();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stops either the mushroom cooking or the snow ice cube melt.
    /// </summary>
    /// <param name="interactable">Interactable that's being reacted.</param>
    public override void OnDragExit(Interactable interactable)
    {
        // A mushroom is checked before the ice cube type, so an object with both only stops
        // cooking.
        if (interactable.gameObject.GetComponent<ForestMushroom>() != null)
        {
            interactable.gameObject.GetComponent<ForestMushroom>().StopCooking();
        }
        else if (interactable.interactableType == InteractableType.SnowIceCube)
        {
            interactable.gameObject.GetComponent<SnowIceCube>().StopMelting();
        }
    }

    /// <summary>
    /// Stops either the mushroom cooking or the snow ice cube melt when no reaction at all.
    /// </summary>
    /// <param name="interactable">Interactable that's being reacted.</param>
    public override void OnDropWithoutReaction(Interactable interactable)
    {
        if (interactable.gameObject.GetComponent<ForestMushroom>() != null)
        {
            interactable.gameObject.GetComponent<ForestMushroom>().StopCooking();
        }
        else if (interactable.interactableType == InteractableType.SnowIceCube)
        {
            interactable.gameObject.GetComponent<SnowIceCube>().StopMelting();
        }
    }

    /// <summary>
    /// Stops either the mushroom cooking or the snow ice cube melt when it's releaed over.
    /// </summary>
    /// <param name="interactable">Interactable that's being reacted.</param>
    /// <returns></returns>
    public override bool OnDropOver(Interactable interactable)
    {
        // A drop always stops cooking or melting and returns false, so the fire never takes the
        // item.
        if (interactable.gameObject.GetComponent<ForestMushroom>() != null)
        {
            interactable.gameObject.GetComponent<ForestMushroom>().StopCooking();
        }
        else if (interactable.interactableType == InteractableType.SnowIceCube)
        {
            interactable.gameObject.GetComponent<SnowIceCube>().StopMelting();
        }

        return false;
    }
}
