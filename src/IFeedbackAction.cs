using UnityEngine.EventSystems;

/// <summary>
/// IFeedbackAction, Receivers must implement this interface if they want to receive press gestures.
/// </summary>
public interface IFeedbackAction {
	// Call back for pointer down events. Inherets from Unity's EventSystems
	void PlayFeedbackAction (PointerEventData eventData = null);
}
