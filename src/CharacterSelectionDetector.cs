using ZenraNia;

/// <summary>
/// Drop target that puts a dragged character into the dock at positionDelta.
/// </summary>
public class CharacterSelectionDetector : ReceiverReaction {
	/// <summary>
	/// The dock reference.
	/// </summary>
	public CharacterSelectionDock dock;

	/// <summary>
	/// The position delta.
	/// </summary>
	public int positionDelta;

	/// <summary>
	/// Check if Interactable can be used as drop receiver
	/// </summary>
	/// <returns>true, if this Interactable is a Character, if false the Interactable is not checked for drop.</returns>
	/// <param name="interactable">Interactable to check</param>
	public override bool CheckReactionConditions (Interactable interactable) {
		// The Interactable must be a Character
		if (interactableToReact == null && interactable.character && !interactable.character.isCharacterInDock && dock.slider.dockOpened) {
			// Accepted only when nothing is pending, the interactable is a character not already
			// docked, and the dock is open.
			return true;
		}
		return false;
	}

	/// <summary>
	/// Handler for Dropping interactible on this receiver object
	/// </summary>
	/// <param name="interactable">Interactable dropped</param>
	public override bool OnDropOver(Interactable interactable) {
		// Only the interactable accepted earlier is added. Any other drop returns false and
		// changes nothing.
		if (interactable == interactableToReact) {
			dock.AddCharacterToDock (interactable.character, positionDelta, false);
			GameManager.instance.soundKit.PlayClip (SceneSound.instance.CloseWindow, SoundKitChannel.SFX_CHANNEL);
			// Clearing the pending slot lets the next character be accepted.
			interactableToReact = null;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Handler for dragging an Interactable out of this Receiver
	/// </summary>
	/// <param name="interactable">Interactable to check</param>
	public override void OnDragExit(Interactable interactable) {
		if (interactable == interactableToReact) {
			// Dragging away releases the slot so another character can be accepted.
			interactableToReact = null;
		}
	}
}
