/// <summary>
/// ILocationTransition interface.
/// </summary>
public interface ILocationTransition {
    /// <summary>
    /// Delegate that will be executed in moment of change location animation sequence is whole transparent
    /// </summary>
	void OnLocationChangeStart (LocationController location);

    /// <summary>
    /// Delegate that will be executed when location change animation sequence is finished
    /// </summary>
	void OnLocationChangeEnd (LocationController location);

    /// <summary>
    /// Delegate that will be executed when location is entered
    /// </summary>
	void OnLocationEntered (LocationController location);
}
