/*
 * Runs moves between locations. MoveToNewLocation blocks touch input, notifies every registered
 * location, reports time spent to analytics and switches actualLocation. It then plays either a
 * curtain wipe or a direct camera tween. Both paths end in OnLocationChangeTransitionEnded, which
 * activates only the current location and its visible neighbours, clears isMovingToNewLocation and
 * re-enables input. Ambient sound and light are faded by tweens alongside. Start sets up the
 * starting location by calling the same end handler after a few frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class SceneLocationController : ZenraNia.Singleton<SceneLocationController>
{

	#region References
	[Space(12)][Header("Camera References")]

		public Transform cameraTransform;

	[Space(12)][Header("Curtain Reference")]

		public Transform locationCurtain;
		public Image[] curtainImages;
		public GameObject[] curtainBuses;
		public RectTransform curtainBusGroup;

	[Space(12)][Header("Character Selection Dock")]

		public CharacterSelectionDock characterSelectionDock;

	[Space(12)][Header("Location at Game Start")]

		public LocationController startingLocation;

	[Space(12)][Header("Location Selector")]

		public LocationSelectorUIController locationSelectorController;

	#endregion




	#region Private Properties

		/// <summary>
		/// Time.time at game start or at the last location change, so SavePlayingTimeAnalytics
		/// reports seconds spent in the location being left.
		/// </summary>
		private float lastPlayingTimestamp;

		/// <summary>
		/// Locations registered through AddLocation; only these receive change start/end calls and
		/// have their visibility toggled.
		/// </summary>
		private List<LocationController> locationControllers = new List<LocationController> ();

		/// <summary>
		/// Ambient light bounds: an open curtain in the current location targets the max, a closed
		/// one the min.
		/// </summary>
		private const float minLightIntensity = 0.5f;
		private const float maxLightIntensity = 0.87f;
		/// <summary>
		/// Value the light tween animates; UpdateLightStep copies it into RenderSettings.
		/// </summary>
		private float actualLightIntensity;

		/// <summary>
		/// Curtain colour is kept here, so a location id matching no case in UpdateCurtainColor
		/// reuses the previous colour.
		/// </summary>
		private Color newCurtainColor = Color.red;

	#endregion




	#region Public Properties

		public LocationController actualLocation { get; private set; }
		public bool isMovingToNewLocation { get; private set; }

	#endregion


		



	#region Location Logic
		
		public void MoveToNewLocation(LocationController newLocation, LocationChangeButton locationChangeButton)
		{
			// Stays true until OnLocationChangeTransitionEnded runs at the end of either
			// transition path.
			isMovingToNewLocation = true;

			// Toggle raycast
			GameDelegate.instance.touchRaycaster.enabled = false;
			GameDelegate.instance.touchRaycaster2D.enabled = false;
			GameDelegate.instance.allowDrag = false;

			// Hide Back Location Button
			GameUIManager.instance.HideBackLocationButton ();

			// Warn locations about the location start change
			foreach (LocationController lController in locationControllers)
			{
				lController.OnLocationChangeStart ();
			}

			// Analytics Location
			SavePlayingTimeAnalytics (actualLocation.gameObject.name);

			// Create new position and rotation to be transitioned to
			Vector3 newCameraPosition = newLocation.cameraPosition;

			// A button may force the target camera x instead of the location's own.
			if (locationChangeButton.overrideHorizontalCameraPosition) 
			{
				newCameraPosition.x = locationChangeButton.overridenHorizontalCameraPosition;

			}

			Vector3 newCameraHorizontalRotation = new Vector3 (newLocation.cameraHorizontalRotation, 0f, 0f);

			// Must run before SetActualLocation, while actualLocation still refers to the location
			// being left.
			actualLocation.StopRandomAmbianceSounds ();

			SetActualLocation (newLocation);

			// Selector
			SetLocationSelector ();

			// Warn location about the location entered
			actualLocation.OnLocationEntered ();
			// Locations visible from the new one are told they were entered as well.
			foreach (LocationController lController in actualLocation.visibleLocations)
			{
				lController.OnLocationEntered ();
			}


			// Applied after the override above, so keeping the current camera x wins when both
			// flags are set.
			if (locationChangeButton.keepCameraHorizontalPosition) 
			{
				newCameraPosition.x = cameraTransform.localPosition.x;
			}


			// Set Curtain Color
			if (locationChangeButton.useLocationCurtain)
			{
				UpdateCurtainColor ();

				// Start offsets for the wipe; for locationId 1 they are mirrored and the bus group
				// is flipped so the wipe runs the other way. The bus crosses from its start x to
				// the opposite x over 1.8 s, and the curtain covers the screen in 0.4 s before
				// OnCurtainTransitionEnded takes over.
				float curtainBusPosX = 1600;
				float curtainPosX = 3000;

				if (locationChangeButton.newLocation.locationId == 1)
				{
					curtainBusPosX = -1600;
					curtainPosX = -3000;

					curtainBusGroup.localScale = new Vector3 (-1, 1, 1);
				}
				else
				{
					curtainBusGroup.localScale = new Vector3 (1, 1, 1);
				}

				curtainBusGroup.anchoredPosition = new Vector2 (curtainBusPosX, 200);

				curtainBusGroup.DOAnchorPosX (-curtainBusPosX, 1.8f).SetDelay (0f).SetEase (Ease.Linear);

				locationCurtain.localPosition = new Vector3 (curtainPosX, locationCurtain.localPosition.y, locationCurtain.localPosition.z);
				locationCurtain.DOLocalMoveX (0, 0.4f).OnComplete (OnCurtainTransitionEnded).SetEase (Ease.Linear);
			}
			

			// Camera transition
			if (!locationChangeButton.useLocationCurtain)
			{
				// Without a curtain the camera is tweened on each axis and rotated; the Z tween's
				// completion ends the transition.
				float tempDurationX = locationChangeButton.transitionDuration.x;
				float tempDelayZ = locationChangeButton.transitionDelay.z;

				if (locationChangeButton.horizontalDurationDependsOnDistance)
				{
					float actualDistance = Mathf.Abs (cameraTransform.localPosition.x - newCameraPosition.x);
					// With horizontalDurationDependsOnDistance, the duration scales with the
					// distance travelled against the scroll range the camera is clamped to below.
					// For example, a 4 s duration, distance 2 and range 8 give 1 s. A place with no
					// scroll range on this screen divides by zero.
					float maxDistance = Mathf.Abs (newLocation.locationMaxScroll - newLocation.locationMinScroll);

					tempDurationX = locationChangeButton.transitionDuration.x * (actualDistance / maxDistance);
					// The Z delay grows by the scaled X duration before the 0.3 s floor, so the
					// forward move starts after the horizontal one; e.g. a 0.2 delay and 0.1
					// scaled duration give a 0.3 delay and 0.3 duration.
					tempDelayZ += tempDurationX;

					tempDurationX = Mathf.Max (0.3f, tempDurationX);

				}
					
				// The target x is clamped to the new location's scroll range.
				float fixedNewPos = Mathf.Clamp (newCameraPosition.x, locationChangeButton.newLocation.locationMinScroll, locationChangeButton.newLocation.locationMaxScroll);

				cameraTransform.DOLocalMoveX (fixedNewPos, tempDurationX).SetDelay (locationChangeButton.transitionDelay.x).SetEase (Ease.InOutSine);
				cameraTransform.DOLocalMoveY (newCameraPosition.y, locationChangeButton.transitionDuration.y).SetDelay (locationChangeButton.transitionDelay.y).SetEase (Ease.InOutQuad);
				cameraTransform.DOLocalMoveZ (newCameraPosition.z, locationChangeButton.transitionDuration.z).SetDelay (tempDelayZ).SetEase (Ease.InOutQuad).OnComplete (OnLocationChangeTransitionEnded);
				// The rotation uses the unmodified Z delay, not tempDelayZ.
				cameraTransform.DOLocalRotate (newCameraHorizontalRotation, locationChangeButton.transitionDuration.z).SetDelay (locationChangeButton.transitionDelay.z).SetEase (Ease.InOutQuad);
			}
			
			// Close Character Selection Dock
			characterSelectionDock.slider.CloseDock (false);

			// In the free version the lock screen is hidden during the move and shown again when
			// it ends.
			if (!GameManager.instance.appDefinition.isFullVersion) 
			{
				GameUIManager.instance.HideLockScreenIfNeeded ();			
			}


			// Play ambiance sound
			if (SceneSound.instance.ambianceSource != null) 
			{
				// The old ambience fades out over 0.5 s before the new one starts; with no source
				// it starts at once.
				SceneSound.instance.ambianceSource.DOFade (0, 0.5f).OnComplete (SetLocationAmbianceSound);
			}
			else
			{
				SetLocationAmbianceSound ();
			}

		}


		public void SetActualLocation(LocationController newActualLocation)
		{
			actualLocation = newActualLocation;
		}


		public void AddLocation(LocationController locationToAdd)
		{
			locationControllers.Add (locationToAdd);
		}

	#endregion



	#region Location Light Logic
		
		/// <summary>
		/// Tweens ambient light from its current RenderSettings value to 0.87 when the current
		/// location's curtain is open, or 0.5 when it is closed; each step writes both intensity
		/// and a grey ambientLight.
		/// </summary>
		public void SetLocationLight(float transitionDuration = 0.5f)
		{
			float targetLightIntensity = maxLightIntensity;
			if (!actualLocation.isCurtainOpen)
			{
				targetLightIntensity = minLightIntensity;
			}

			actualLightIntensity = RenderSettings.ambientIntensity;

			DOTween.To (()=> actualLightIntensity, x => actualLightIntensity = x, targetLightIntensity, transitionDuration).OnUpdate (()=>UpdateLightStep());
		}

	#endregion




	#region UI Logic
		
		/// <summary>
		/// Each of the four room ids calls SetArrowPosition(true); any other id leaves the selector
		/// unchanged.
		/// </summary>
		private void SetLocationSelector ()
		{

			if (actualLocation.locationId == (int)LocationType.ROOM_WHEELS) 
			{
				locationSelectorController.SetArrowPosition (true);
			}
			if (actualLocation.locationId == (int)LocationType.ROOM_DANCE) 
			{
				locationSelectorController.SetArrowPosition (true);
			}
			if (actualLocation.locationId == (int)LocationType.ROOM_MARKET) 
			{
				locationSelectorController.SetArrowPosition (true);
			}
			if (actualLocation.locationId == (int)LocationType.ROOM_GARDEN) 
			{
				locationSelectorController.SetArrowPosition (true);
			}

		}

	#endregion 
















	#region Koreography


		/// <summary>
		/// Enables the one bus object matching the current room, disables the other three, and
		/// paints every curtain image with that room's colour.
		/// </summary>
		private void UpdateCurtainColor()
		{

			if (actualLocation.locationId == (int)LocationType.ROOM_WHEELS) 
			{
				curtainBuses [0].SetActive (true);
				curtainBuses [1].SetActive (false);
				curtainBuses [2].SetActive (false);
				curtainBuses [3].SetActive (false);

				newCurtainColor = new Color(0.18f,0.67f,1);
			}
			else if (actualLocation.locationId == (int)LocationType.ROOM_DANCE) 
			{
				curtainBuses [1].SetActive (true);
				curtainBuses [0].SetActive (false);
				curtainBuses [2].SetActive (false);
				curtainBuses [3].SetActive (false);

				newCurtainColor = new Color(0.86f,0.275f,0.627f);
			}
			else if (actualLocation.locationId == (int)LocationType.ROOM_MARKET) 
			{
				curtainBuses [2].SetActive (true);
				curtainBuses [0].SetActive (false);
				curtainBuses [1].SetActive (false);
				curtainBuses [3].SetActive (false);

				newCurtainColor = new Color(1,0.725f,0);
			}
			else if (actualLocation.locationId == (int)LocationType.ROOM_GARDEN) 
			{
				curtainBuses [3].SetActive (true);
				curtainBuses [0].SetActive (false);
				curtainBuses [1].SetActive (false);
				curtainBuses [2].SetActive (false);

				newCurtainColor = new Color(0.33f,0.785f,0);
			}


			for (int i = 0; i < curtainImages.Length; i++) 
			{
				curtainImages [i].color = newCurtainColor;
			}

		}
		
		private void UpdateLightStep ()
		{

			RenderSettings.ambientIntensity = actualLightIntensity;
			RenderSettings.ambientLight = new Color (actualLightIntensity, actualLightIntensity, actualLightIntensity);

		}

		/// <summary>
		/// Ends a location change. Only the current location and its visible locations stay active,
		/// and every registered location is told the change ended. Then the back button and touch
		/// input return.
		/// </summary>
		public void OnLocationChangeTransitionEnded()
		{

			if (!GameManager.instance.appDefinition.isFullVersion)
			{
				// Forces Lock Screen to be over everything else
				GameUIManager.instance.ShowLockScreenIfNeeded ();
			}


			for (int i = 0; i < locationControllers.Count; i++) 
			{
				bool visibility = false;

				if (locationControllers [i] == actualLocation)
				{
					visibility = true;
				}
					
				foreach (LocationController location in actualLocation.visibleLocations) 
				{
					if (location == locationControllers [i])
					{
						visibility = true;
					}
				}

				locationControllers [i].gameObject.SetActive (visibility);
				locationControllers [i].OnLocationChangeEnd ();
			}

			isMovingToNewLocation = false;

			// Show back button
			if (actualLocation.backLocationButton != null) 
			{
				GameUIManager.instance.ShowBackLocationButton ();
			}

			// Toggle raycast
			GameDelegate.instance.touchRaycaster.enabled = true;
			GameDelegate.instance.touchRaycaster2D.enabled = true;
			GameDelegate.instance.allowDrag = true;
		}

		/// <summary>
		/// Runs once the curtain covers the screen. The camera jumps to the target pose offset 2
		/// units along local z, waits 1 s, then moves to the target z over 1 s, which ends the
		/// transition. After the same 1 s delay the curtain slides off to the far side, -3000
		/// normally and +3000 for locationId 1, continuing the direction it came in from.
		/// </summary>
		private void OnCurtainTransitionEnded()
		{
			Vector3 newCameraPosition = actualLocation.cameraPosition;
			Vector3 newCameraHorizontalRotation = new Vector3 (actualLocation.cameraHorizontalRotation, 0f, 0f);


			GameManager.instance.soundKit.PlayClip (SceneSound.instance.busHorn);

			cameraTransform.localPosition = newCameraPosition + new Vector3 (0, 0, 2);
			cameraTransform.localRotation = Quaternion.Euler (newCameraHorizontalRotation);

			cameraTransform.DOLocalMoveZ (newCameraPosition.z, 1f).SetDelay (1f).SetEase (Ease.InOutCubic).OnComplete (OnLocationChangeTransitionEnded);


			float curtainPosX = -3000;

			if (actualLocation.locationId == 1) 
			{
				curtainPosX = 3000;
			}

			locationCurtain.DOLocalMoveX (curtainPosX, 0.4f).SetEase (Ease.Linear).SetDelay (1f);

		}


		private void SetLocationAmbianceSound()
		{
			// With no ambience clip for the location, the faded-out source is left as it is.
			if (actualLocation.locationAmbiance != null) 
			{
				// Kills tweens still running on the old source before it is replaced.
				DOTween.Kill (SceneSound.instance.ambianceSource);
				// The new clip plays on the voice channel, looped, starting silent and fading to
				// full volume over 1 s.
				SceneSound.instance.ambianceSource = GameManager.instance.soundKit.PlayClip (actualLocation.locationAmbiance, ZenraNia.SoundKitChannel.VOICE_CHANNEL);
				SceneSound.instance.ambianceSource.volume = 0;
				SceneSound.instance.ambianceSource.loop = true;
				SceneSound.instance.ambianceSource.DOFade (1, 1);
			}
		}


		private void SavePlayingTimeAnalytics(string locationName)
		{

			// Time since the previous change or game start, posted with the name of the location
			// being left.
			float timeSpent = Time.time - lastPlayingTimestamp;
			lastPlayingTimestamp = Time.time;

			Dictionary<string, object> eventParams = new Dictionary<string, object>()
			{
				{ "Location", locationName },
				{ "TimeSpent" , timeSpent }
			};
			GameManager.instance.analyticsKit.Post ("TimeSpentInRoom", eventParams);
		}

	#endregion

		/// <summary>
		/// Sets the starting location, waits three end-of-frame yields so AddLocation calls made by
		/// then are counted, and runs the end handler to set visibility and input without a
		/// transition. Finally it parks the curtain off-screen at x 3000.
		/// </summary>
		private IEnumerator Start()
		{
			lastPlayingTimestamp = Time.time;
			actualLocation = startingLocation;
			yield return new WaitForEndOfFrame ();
			yield return new WaitForEndOfFrame ();
			yield return new WaitForEndOfFrame ();
			OnLocationChangeTransitionEnded ();
			locationCurtain.localPosition = new Vector3 (3000, 0f, 0f);
		}
	}
