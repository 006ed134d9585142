/*
 * Coordinates two sliding doors, each at side 0 or 1, and the storages behind them. After any
 * slide it updates which doors can be tapped, plays the slide clip if one is set, and sets the
 * storage colliders. Start disables every storage collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlidingDoorController : MonoBehaviour 
{
	public int controllerSide; 

	public SlidingDoorTapReaction leftDoor;
	public SlidingDoorTapReaction rightDoor;

	public GameObject[] leftStorages;
	public GameObject[] rightStorages;

	public AudioClip onDoorSlidedClip;

	public void OnDoorSlided()
	{
		if (controllerSide == 0) 
		{
			leftDoor.SetTapDetector (true);
			// The door on this controller's side stays tappable; the other door is tappable only
			// while the two doors are on different sides.
			rightDoor.SetTapDetector (leftDoor.side != rightDoor.side);
		} 
		else
		{
			leftDoor.SetTapDetector (leftDoor.side != rightDoor.side);
			rightDoor.SetTapDetector (true);
		}

		// Play Sound
		if(onDoorSlidedClip != null)
			GameManager.instance.soundKit.PlayClip (onDoorSlidedClip);
		
		// Enable Storage Colliders
		SetCollidersState (leftStorages, leftDoor.side == 1 && rightDoor.side == 1);
		SetCollidersState (rightStorages, leftDoor.side == 0 && rightDoor.side == 0);
	}

	void SetCollidersState(GameObject[] targetStorages, bool isColliderActive)
	{		
		foreach(GameObject storage in targetStorages)
		{
			foreach(Collider collider in storage.GetComponentsInChildren<Collider>())
			{
				collider.enabled = isColliderActive;
			}
		}
	}

	void Start()
	{
		SetCollidersState (leftStorages, false);
		SetCollidersState (rightStorages, false);
	}
}
