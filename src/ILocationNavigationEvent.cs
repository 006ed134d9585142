/// <summary>
/// ILocationNavigationEvent interface.
/// </summary>
public interface ILocationNavigationEvent {
    /// <summary>
    /// Event is raised after camera movement ends
    /// </summary>
    void OnCameraMovement();
}
