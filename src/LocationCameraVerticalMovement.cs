/*
 * Ties the scene camera's height to its horizontal position: left of the minimum x it sits at one
 * height, right of the maximum x at another, and in between it is interpolated linearly, reapplied
 * on location entry and on every camera movement.
 */
using UnityEngine;

public class LocationCameraVerticalMovement : MonoBehaviour, ILocationNavigationEvent {

	public float minCameraHorizontalPosition;
	public float verticalPositionOnMin;

	public float maxCameraHorizontalPosition;
	public float verticalPositionOnMax;

	public void OnLocationEntered(){

		SetVerticalPositionCamera();
	}
	
	private void SetVerticalPositionCamera(){

		Vector3 pos = SceneLocationController.instance.cameraTransform.localPosition;

		if( pos.x < minCameraHorizontalPosition ) pos.y = verticalPositionOnMin;
		else if( pos.x > maxCameraHorizontalPosition ) pos.y = verticalPositionOnMax;
		else{

			float diffHor  = maxCameraHorizontalPosition - minCameraHorizontalPosition;
			float diffVert = verticalPositionOnMin - verticalPositionOnMax;
			// Example: min 0, max 10, heights 2 and 1; at x=5 this gives 2 - 5*1/10 = 1.5.
			pos.y = verticalPositionOnMin - (pos.x-minCameraHorizontalPosition) * diffVert / diffHor;
		}

		SceneLocationController.instance.cameraTransform.localPosition = pos;
	}

    void ILocationNavigationEvent.OnCameraMovement(){

		SetVerticalPositionCamera();
	}
}
