/*
 * When disposal ends, returns this object's Interactable to the assigned pool for reuse.
 */
using UnityEngine;
using ZenraNia;

public class AddToPoolOnDisposeEvent : MonoBehaviour, IDisposableEvent
{
    public InteractablesPool pool;

    void IDisposableEvent.OnDisposeStart()
    {
    }

    void IDisposableEvent.OnDisposeEnd()
    {
        pool.AddToPool(GetComponent<Interactable>());
    }
}
