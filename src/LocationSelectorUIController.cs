using UnityEngine;
using DG.Tweening;

// Simple animation that allow input when an UI button is clicked.
public class LocationSelectorUIController : MonoBehaviour 
{
		[Header("References")]
		[Space(12)]
		public RectTransform arrow;
		public UnityEngine.UI.Image mapIcon;
		public RectTransform mainGroup;
		public RectTransform selectorGroup;

		[Header("Buttons")]
		[Space(12)]
		public UnityEngine.UI.Button buttonHotel;
		public UnityEngine.UI.Button buttonSnow;
		public UnityEngine.UI.Button buttonPark;
		public UnityEngine.UI.Button buttonBeach;
		public UnityEngine.UI.Button buttonForest;
		public UnityEngine.UI.Button buttonToggleSelector;

		[Header("Location Controllers")]
		[Space(12)]
		public LocationController hotelLocation;
		public LocationController snowLocation;
		public LocationController parkLocation;
		public LocationController beachLocation;
		public LocationController forestLocation;

		/// <summary>
		/// Seconds the expanded bar stays open before Expand's countdown folds it back.
		/// </summary>
		const float timeToCollapse = 3f;
		/// <summary>
		/// Anchored X of the selector group while folded; Start snaps it here before any tween
		/// runs.
		/// </summary>
		const float collapsedPosition = 320f;
		/// <summary>
		/// Anchored X of the selector group while open, tweened to by Expand.
		/// </summary>
		const float expandedPosition = -290;

		LocationChangeButton locationChangeButton;
		Tween countDownToCollapseTween;
		bool isCollapsed;
		bool isSelectorVisible;
		/// <summary>
		/// Index of the current location, 0 to 4 as used by SetLocation; a tap on the same index is
		/// ignored.
		/// </summary>
		int actualLocation;

		// Used to avoid tapping any button again  if another transition is happening.
		bool allowTap;

	/// <summary>
	/// Show Click Bar.
	/// </summary>
	public void Show()
    {
		isSelectorVisible = true;
		SetTouchRaycast();

		mainGroup.DOAnchorPosX (0f, 0.2f);
	}

		/// <summary>
		/// Hide Click Bar.
		/// </summary>
	public void Hide()
	{
		Collapse(); 

		isSelectorVisible = false;
		SetTouchRaycast();

		mainGroup.DOAnchorPosX (350f, 0.5f);
	}

		/// <summary>
		/// Switch between the five locations with a transition
		/// </summary>
		/// <param name="locationIndex">Location index, 0 to 4.</param>
		public void OnTapOnLocationButton(int locationIndex)
		{
			// Tapping the location already shown does nothing, so no sound or transition replays.
			if (actualLocation == locationIndex)
				return;

			if (allowTap == false)
				return;

			// Only Expand sets this back to true, so one expansion allows at most one location
			// change.
			allowTap = false;

			GameManager.instance.soundKit.PlayClip(SceneSound.instance.ChangeRoom);

			Collapse();
			SetLocation (locationIndex);
		}

		/// <summary>
		///  A limited time after expanding, click bar fold back
		/// </summary>
		public void Expand()
		{
			isCollapsed = false;
			allowTap = true;

			SetTouchRaycast();
			selectorGroup.DOAnchorPosX (expandedPosition, 0.4f).SetEase(Ease.OutQuint);
			mapIcon.DOFade (0f, 0.3f).SetEase(Ease.OutQuint);

			// Killing the previous countdown restarts the 3 second timer, so repeated expands
			// never stack several collapses.
			if (countDownToCollapseTween != null)
				countDownToCollapseTween.Kill ();

			GameManager.instance.soundKit.PlayClip(SceneSound.instance.OnDrag);

			countDownToCollapseTween = DOTween.Sequence()
				.AppendInterval (timeToCollapse)
				.AppendCallback (Collapse);
		}

		/// <summary>
		///  Fold  click bar back
		/// </summary>
		public void Collapse()
		{
			if (countDownToCollapseTween != null)
				countDownToCollapseTween.Kill ();

			// The buttons stay interactable until the icon fade completes, because SetTouchRaycast
			// only runs in OnComplete.
			isCollapsed = true;

			selectorGroup.DOAnchorPosX (collapsedPosition, 0.4f);
			mapIcon.DOFade (1f, 0.3f)
				.SetDelay (0.1f)
				.OnComplete (SetTouchRaycast);
		}

		/// <summary>
		///  Set the arrow position and animation
		/// </summary>
		public void SetArrowPosition (bool useSceneControllerLocation = false)
		{
			// Directly check actual location on Scene Controller if useSceneControllerLocation is set.
			if (useSceneControllerLocation) 
			{
				// Maps scene location ids 51 to 54 onto indices 1 to 4; any other id leaves
				// actualLocation unchanged.
				if (SceneLocationController.instance.actualLocation.locationId == (int)LocationType.ROOM_WHEELS)
					actualLocation = 1;
				else if (SceneLocationController.instance.actualLocation.locationId == (int)LocationType.ROOM_DANCE)
					actualLocation = 2;
				else if (SceneLocationController.instance.actualLocation.locationId == (int)LocationType.ROOM_MARKET)
					actualLocation = 3;
				else if (SceneLocationController.instance.actualLocation.locationId == (int)LocationType.ROOM_GARDEN)
					actualLocation = 4;
			}

			// Set Arrow location
			float locationReference = -490f;

			// Index 0, or any index outside 1 to 4, keeps the default -490, the first arrow slot.
			if (actualLocation == 1)
				locationReference = -330;
			else if (actualLocation == 2)
				locationReference = -160;
			else if (actualLocation == 3)
				locationReference = 25;
			else if (actualLocation == 4)
				locationReference = 170;

			arrow.DOAnchorPosX (locationReference, -45f).SetEase(Ease.OutExpo);
		}
		  
	/// <summary>
	/// Chosse the location and jump to the position.
	/// </summary>
	/// <param name="locationIndex">Location index, 0 to 4.</param>
	void SetLocation(int locationIndex)
	{
		// Stored before the arrow moves, since SetArrowPosition reads actualLocation to pick the
		// slot.
		actualLocation = locationIndex;
			
		SetArrowPosition (false);

		// Indices outside 0 to 4 fall to default and change nothing, though actualLocation and the
		// arrow are already updated.
		switch (locationIndex)
		{
			case 0:
				locationChangeButton.newLocation = hotelLocation;
				locationChangeButton.ChangeLocation ();
				break;
			case 1:
				locationChangeButton.newLocation = snowLocation;
				locationChangeButton.ChangeLocation ();
				break;
			case 2:
				locationChangeButton.newLocation = parkLocation;
				locationChangeButton.ChangeLocation ();
				break;
			case 3:
				locationChangeButton.newLocation = beachLocation;
				locationChangeButton.ChangeLocation ();
				break;
			case 4:
				locationChangeButton.newLocation = forestLocation;
				locationChangeButton.ChangeLocation ();
				break;
			default:
				break;
		}
	}

		/// <summary>
		/// Enable or disable raycast on LocationSelector Button
		/// </summary>
		void SetTouchRaycast()
		{
			// Location buttons are usable only while the bar is open and visible; the toggle
			// button is the exact opposite, so one of the two sets is active at a time when
			// visible.
			buttonHotel.interactable = !isCollapsed && isSelectorVisible;
			buttonSnow.interactable = !isCollapsed && isSelectorVisible;
			buttonPark.interactable = !isCollapsed && isSelectorVisible;
			buttonBeach.interactable = !isCollapsed && isSelectorVisible;
			buttonForest.interactable = !isCollapsed && isSelectorVisible;

			buttonToggleSelector.GetComponent<UnityEngine.UI.Image> ().raycastTarget = (isCollapsed && isSelectorVisible);
			buttonToggleSelector.interactable = (isCollapsed && isSelectorVisible);
		}


	#region Unity Functions
		void Awake()
		{
			// LocationChangeButton is taken from the children, so SetLocation depends on one being
			// present under this object.
			locationChangeButton = GetComponentInChildren<LocationChangeButton> ();
		}

		void Start () 
		{
			// Placed directly rather than tweened so the bar starts folded without a visible
			// slide.
			selectorGroup.anchoredPosition = new Vector2 (collapsedPosition, selectorGroup.anchoredPosition.y);

			isSelectorVisible = true;
			isCollapsed = true;

			SetArrowPosition (false);
			SetTouchRaycast ();
		}

	#endregion
}
