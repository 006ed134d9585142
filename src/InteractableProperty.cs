/// <summary>
/// Base of the property components beside an Interactable: character, storable, wearable, disposable and
/// the character interactions. Subclasses call base.Awake before they use interactable.
/// </summary>
public class InteractableProperty : TouchEvent
{
    public Interactable interactable { get; private set; }

    public virtual void Awake()
    {
        interactable = GetComponent<Interactable>();
    }
}
