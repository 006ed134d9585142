/// <summary>
/// LocationSpawnable is a event called when Location is entered
/// </summary>
public interface ILocationSpawnable {
	/// <summary>
	/// Enter method of a Location, implement this interface when you want to prepare objects when Location is entered after change Location transition was done
	/// </summary>
    void OnLocationEntered();
}
