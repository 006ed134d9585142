/*
 * Moves the scene to another location. A tap plays the room-change sound and calls ChangeLocation,
 * which hands newLocation to SceneLocationController, then notifies every
 * ILocationChangeTransition component on this object so they can animate, and optionally plays a
 * delayed clip. Several public fields are only settings read by other classes, such as
 * LocationChangeHorizontalMovement, which reads the override position and transitionDelay.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZenraNia;
using DG.Tweening;


public class LocationChangeButton : MonoBehaviour, IPointerClickHandler{
	
	public LocationController newLocation;
	public bool               keepCameraHorizontalPosition;
	public bool               overrideHorizontalCameraPosition;
	public float              overridenHorizontalCameraPosition;
	public bool               horizontalDurationDependsOnDistance;

	[Space(12)]
	[Header("Location Curtain Parameter")]
	public bool useLocationCurtain = false;

	[Space(12)]
	[Header("Location Change AudioClip")]
	public AudioClip locationChangeClip;
	public float     locationChangeClipDelay;

	[Space(12)]
	[Header("Camera Movement Properties")]
	public Vector3  transitionDuration = Vector3.one;
	public Vector3  transitionDelay    = Vector3.zero;

	[Space(12)]
	[Header("Elevator Buttons")]
	public bool useElevator;
	public GameObject unselectButtonON;
	public GameObject unselectButtonOFF;
	public GameObject selectButtonON;
	public GameObject selectButtonOFF;
	
	private ILocationChangeTransition[] locationChangeTransitions;
	private SpriteRenderer              arrowView;


	#region PUBLIC API
	/// <summary>
	/// arrowView is found in Awake and may be absent, hence the null check.
	/// </summary>
	public void SetArrowEnabled( bool isArrowEnabled ){

		if( arrowView != null )
			arrowView.gameObject.SetActive(isArrowEnabled);
	}

	public void ChangeLocation( ){

		// Refuses a second move while one is in progress, so transitions and the clip are not
		// triggered twice.
		if( SceneLocationController.instance.isMovingToNewLocation ) return;

		SceneLocationController.instance.MoveToNewLocation(newLocation, this);


		foreach (var item in locationChangeTransitions)
			item.OnLocationChanged();

		
		if( locationChangeClip != null ){

			// The clip waits locationChangeClipDelay seconds through a DOTween delayed call.
			DOVirtual.DelayedCall(locationChangeClipDelay, ()=>{
				
				PlayLocationChangeClip();
			});
		}
		
	}

	/// <summary>
	/// For elevator buttons, swaps the four indicator objects so the unselect side shows its OFF
	/// object and the select side shows its ON object.
	/// </summary>
	public void CheckElevator(){

		if( useElevator ){

			unselectButtonON .SetActive( false );
			unselectButtonOFF.SetActive( true );
			selectButtonON   .SetActive( true );
			selectButtonOFF  .SetActive( false );
		}
	}
	#endregion

	#region IPointerClickHandler implementation
	void PlayLocationChangeClip(){

		if( locationChangeClip != null )
			GameManager.instance.soundKit.PlayClip(locationChangeClip, SoundKitChannel.SFX_CHANNEL);
	}

	void IPointerClickHandler.OnPointerClick (PointerEventData eventData){

		// The sound plays before ChangeLocation, so it is heard even when the move is refused by
		// the in-progress guard.
		GameManager.instance.soundKit.PlayClip( SceneSound.instance.ChangeRoom );
		ChangeLocation();
	}
	#endregion
	
	void Awake(){

		// Collects every transition component on this same GameObject; ChangeLocation iterates
		// this array.
		locationChangeTransitions = GetComponents<ILocationChangeTransition>();
		// Takes the first SpriteRenderer on this object or its children as the arrow.
		arrowView                 = GetComponentInChildren<SpriteRenderer>   ();
	}
}
