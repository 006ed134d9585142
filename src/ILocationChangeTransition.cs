/// <summary>
/// ILocationChangeTransition interface.
/// </summary>
public interface ILocationChangeTransition {
    /// <summary>
    /// This event is raised when Location, in a location change animation sequence, is changed while game background is transparent
    /// </summary>
	void OnLocationChanged ();
}
