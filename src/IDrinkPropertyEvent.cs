/// <summary>
/// IDrinkProperty event. This interface must be implemented scripts that depending on Drink status, for instance an Animator,
/// in order to know when a Drink refill or depleted happens.
/// </summary>
public interface IDrinkPropertyEvent {
	/// <summary>
	/// Called when a drink is refilled or runs out.
	/// </summary>
	void OnDrinkRefill ();
	void OnDrinkDepleted ();
}
