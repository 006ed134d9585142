/// <summary>
/// Called when a wearable is put on or taken off a character.
/// </summary>
public interface IWearableEvents {
	// Use this method to do something when a Wearable has been added to a Characters Texture
	void OnWearing (CharacterProperty character);

	// Use this method to do something when a Wearable has been removed from a Characters Texture
	void OnReleaseFromWearing (CharacterProperty character);
}
