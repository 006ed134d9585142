/*
 * A tap flips the door's side, setting 0 to 1 and any other value to 0, then tells the controller
 * so it can update the tap colliders and storages.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlidingDoorTapReaction : MonoBehaviour, IFeedbackAction 
{
	public SlidingDoorController slidingDoorController;
	public Collider tapDetector;

	public int side;

    public void SetTapDetector(bool isEnabled)
    {
        tapDetector.enabled = isEnabled;
    }

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
    {
       if (side == 0)
			side = 1;
		else
			side = 0;
		
		slidingDoorController.OnDoorSlided ();
	}
}
