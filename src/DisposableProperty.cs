/// <summary>
/// Removes an item from play: tells every IDisposableEvent on its object, hides the item, and tells them
/// again when done. What comes next (back to a pool, respawn on the next entry) is up to those events.
/// </summary>
public class DisposableProperty : InteractableProperty
{
    public void Dispose()
    {
        IDisposableEvent[] disposableEvents = GetComponents<IDisposableEvent>();
        foreach (IDisposableEvent disposableEvent in disposableEvents)
        {
            disposableEvent.OnDisposeStart();
        }

        gameObject.SetActive(false);

        foreach (IDisposableEvent disposableEvent in disposableEvents)
        {
            disposableEvent.OnDisposeEnd();
        }
    }
}
