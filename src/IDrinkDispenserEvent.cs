/// <summary>
/// IDrinkDispenser event. This interface must be implemented in those scripts that have to know when Drink Fountain is being used.
/// </summary>
public interface IDrinkDispenserEvent {
	/// <summary>
	/// Called when the fountain starts and stops dispensing.
	/// </summary>
	void OnDispenseStarted ();
	void OnDispenseEnded ();
}
