/*
 * Pans the camera horizontally to the target location before switching to it. Input is turned off
 * first (both raycasters and dragging), elevator buttons are updated, and the target x is the new
 * location's camera x or the override. Either path ends by calling
 * LocationChangeButton.ChangeLocation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class LocationChangeHorizontalMovement : MonoBehaviour, IPointerClickHandler {

	public LocationChangeButton locationChangeButton;


	#region Public API
	public void MoveCameraAndChangeLocation(){

		GameDelegate.instance.touchRaycaster    .enabled = false;
		GameDelegate.instance.touchRaycaster2D  .enabled = false;
		GameDelegate.instance.allowDrag         = false;

		locationChangeButton.CheckElevator();


		Vector3 camPos = locationChangeButton.newLocation.cameraPosition;

		if( locationChangeButton.overrideHorizontalCameraPosition ){

			float pos = locationChangeButton.overridenHorizontalCameraPosition;
			// The override is clamped to the scroll limits of the current location, not the new
			// one.
			pos       = Mathf.Clamp(
				pos,
				SceneLocationController.instance.actualLocation.locationMinScroll,
				SceneLocationController.instance.actualLocation.locationMaxScroll );
			
			camPos.x  = pos;
		}

		float distance = Mathf.Abs( SceneLocationController.instance.cameraTransform.localPosition.x - camPos.x );

		GameManager.instance.soundKit.PlayClip( SceneSound.instance.ChangeRoom );

		// Below 0.8 units no tween runs; the change only waits transitionDelay.x.
		if( distance < 0.8f ){

			DOVirtual.DelayedCall(locationChangeButton.transitionDelay.x, ChangeLocationAfterAnimation);
		}
		else{

			// Duration grows with the square root of distance: 4 units take 0.5 s, 16 units take 1
			// s.
			float duration = Mathf.Sqrt(distance) * 0.25f;

			SceneLocationController.instance.cameraTransform.DOLocalMoveX(camPos.x, duration)
				.SetDelay(locationChangeButton.transitionDelay.x)
				.SetEase(Ease.InOutSine)
				.OnComplete(ChangeLocationAfterAnimation);
		}
	}
	#endregion

	#region IPointerClickHandler implementation
	void IPointerClickHandler.OnPointerClick (PointerEventData eventData){

		MoveCameraAndChangeLocation();
	}
	#endregion

	void ChangeLocationAfterAnimation(){
	
		locationChangeButton.ChangeLocation();
	}
}
