/// <summary>
/// IDisposable event. This interface must be implemented in those scripts that have to know when a Disposable has been disposed, 
/// for instance an Animator (the animation is triggered when an Interactable has been disposable)
/// </summary>
public interface IDisposableEvent  {
	/// <summary>
	/// Called on every implementer when a Disposable begins and finishes being disposed.
	/// </summary>
	void OnDisposeStart ();
	void OnDisposeEnd ();
}
