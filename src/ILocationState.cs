/// <summary>
/// LocationState interface.
/// </summary>
public interface ILocationState {
    /// <summary>
    /// Location play procedure who have to be implemented for manipulate elements inside Location when location is enter
    /// </summary>
    void OnLocationEnter();
    
	/// <summary>
    /// Method who have to be implemented for change Location states. For instance, by default a Location have two states
    /// state == 0 means Sky No Clouds, state == 1 Sky Clouds, if Properties SwapableStates appear as > 2 means that Location
    /// have two Sky images and two clouds Images
    /// </summary>
    void OnLocationStateChange (int newState);
}
