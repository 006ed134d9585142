/*
 * Maintains a horizontal dock of character buttons. It picks which buttons are active, lays them
 * out at a fixed spacing, scrolls and snaps the group under drag, and lets a character be pulled
 * upward out of the dock into the current location. Button drag callbacks arrive as begin, drag,
 * end. Begin records the group position and arms a pull, each drag step scrolls and may pull or
 * cancel, and end cancels and snaps. activeButtons is kept ordered by each button's
 * positionInDock, which ReorderButtons turns into x positions before SetCharactersGroupInPosition
 * snaps the whole group.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class CharacterSelectionDock : MonoBehaviour
{
	public static float visibleCharacterMargin = 1.7f;
	/// <summary>
	/// Local x distance between neighbouring buttons, and also the step the group's scroll position
	/// snaps to.
	/// </summary>
	public static float spaceBetweenCharacters = 0.7f;

	public Transform charactersGroup;
	public CharacterSelectionDockSlider slider;
	public Transform dockButton;
	public Transform bottomRightAnchor;
	public Transform bottomAnchor;

	[HideInInspector]
	public List<CharacterSelectionButton> characterSelectionButtons = new List<CharacterSelectionButton>();
	/// <summary>
	/// Buttons currently shown in the dock; inserts and removals shift positionInDock values so
	/// each button's list index matches its positionInDock.
	/// </summary>
	private List<CharacterSelectionButton> activeButtons = new List<CharacterSelectionButton>();

	[Header("Edge Characters Arrows")]

		public GameObject leftCharacterArrow;
		public GameObject rightCharacterArrow;

	/// <summary>
	/// Group position captured at drag start; a later horizontal drift of more than 0.5 from it
	/// cancels a pending pull.
	/// </summary>
	private Vector3 startingGroupPosition = Vector3.zero;
	/// <summary>
	/// Per-event pointer delta converted from pixels to local units by 3.15 / Screen.height, e.g.
	/// 100 px on a 1050 px tall screen gives 0.3.
	/// </summary>
	private Vector3 deltaTouchPosition = Vector3.zero;

	private CharacterSelectionButton actualButton;
	private CharacterProperty actualCharacter;
	private Tweener scrollTweener;
	private Tweener pullTweener;

	/// <summary>
	/// Group x limits set by CalculateScrollBounds; both are 0 when five or fewer buttons are
	/// active.
	/// </summary>
	private float minScrollDist;
	private float maxScrollDist;
	private float halfWidth;

	/// <summary>
	/// Set at drag start and cleared by CancelCharacterPull; while set, drag steps move the touched
	/// button's view vertically and may pull its character out.
	/// </summary>
	private bool canPullCharacter;


	/// <summary>
	/// Rebuilds the active list with animated layout, pops every active button in, then sets the
	/// group's local x to 0.
	/// </summary>
	public void ShowCharacterSelectionDock()
	{
		SetActiveButtons ();
		for (int i = 0; i < activeButtons.Count; i++) 
		{
			activeButtons [i].Pop (0);
		}
		Vector3 tempPos = charactersGroup.localPosition;
		tempPos.x = 0;
		charactersGroup.localPosition = tempPos;
	}

	/// <summary>
	/// Same rebuild as ShowCharacterSelectionDock but laid out without tweens, then refreshes the
	/// edge arrows and hides the back-location button.
	/// </summary>
	public void Show()
	{
		SetActiveButtons (false);
		
		for (int i = 0; i < activeButtons.Count; i++) 
		{
			activeButtons [i].Pop (0);
		}

		SetArrows ();
		GameUIManager.instance.HideBackLocationButton ();
	}

	public void Hide()
	{
		for (int i = 0; i < activeButtons.Count; i++) 
		{
			activeButtons [i].GoDown ();
		}

		// The back button is brought back only when the current location defines one.
		if (SceneLocationController.instance.actualLocation.backLocationButton != null) 
		{
			GameUIManager.instance.ShowBackLocationButton ();
		}
	}


	public void OnDragBeginOnButton(PointerEventData eventData, CharacterSelectionButton button)
	{
		// Bounds are recomputed here because the number of active buttons may have changed since
		// the last layout.
		CalculateScrollBounds ();

		// Stops any snap animation so it does not keep moving the group under the finger.
		if (scrollTweener != null) 
		{
			scrollTweener.Kill ();
		}

		actualCharacter = button.originalCharacter;
		actualButton = button;
		startingGroupPosition = charactersGroup.localPosition;		
		canPullCharacter = true;
	}

	public void OnDragOnButton(PointerEventData eventData, CharacterSelectionButton button)
	{

		Vector3 currentCharactersGroupPos = charactersGroup.localPosition;

		deltaTouchPosition = eventData.delta * (3.15f / Screen.height);


		// Horizontal scrolling happens only with more than five buttons; otherwise the group stays
		// at its fixed centred x.
		if (activeButtons.Count > 5) 
		{

			// Past a bound and still moving outward, movement is cut to 2%, e.g. a 0.3 delta moves
			// only 0.006, giving a rubber-band feel; inside the bounds the group follows the
			// finger one to one.
			if (currentCharactersGroupPos.x > maxScrollDist && deltaTouchPosition.x > 0)
			{
				currentCharactersGroupPos.x += deltaTouchPosition.x * 0.02f;
			} 
			else if (currentCharactersGroupPos.x < minScrollDist && deltaTouchPosition.x < 0) 
			{
				currentCharactersGroupPos.x += deltaTouchPosition.x * 0.02f;
			} 
			else
			{
				currentCharactersGroupPos.x += deltaTouchPosition.x;
			}
			charactersGroup.localPosition = currentCharactersGroupPos;

		}

		if (canPullCharacter) 
		{
			
			// The touched button's view follows the vertical drag; the first condition damps it to
			// a tenth when it is below its rest height posY and moving further down.
			Vector3 newOriginalCharacterDragPos = actualButton.view.transform.localPosition;
			if (newOriginalCharacterDragPos.y < actualButton.posY && deltaTouchPosition.y < 0 || startingGroupPosition.y - deltaTouchPosition.y < -100) 
			{
				newOriginalCharacterDragPos.y += deltaTouchPosition.y * 0.1f;
			} 
			else
			{
				newOriginalCharacterDragPos.y += deltaTouchPosition.y;
			}
			actualButton.view.transform.localPosition = newOriginalCharacterDragPos;


			// Screen y grows upward, so this is true once the pointer is more than 100 px above
			// where the press began; that pulls the character out.
			if (eventData.pressPosition.y - eventData.position.y < -100)
			{
				PullCharacterFromDock (eventData);
			} 
			else if (Mathf.Abs(startingGroupPosition.x - charactersGroup.localPosition.x) > 0.5f) 
			{
				CancelCharacterPull ();
			}

		}

		// Refreshes edge flags and arrows on every drag step, since scrolling changes which
		// buttons sit at the edges.
		UpdateButtonsInEdge ();

	}

	public void OnDragEndOnButton(PointerEventData eventData, CharacterSelectionButton button)
	{

		// Any pull still armed at release is cancelled and its view tweened back.
		CancelCharacterPull ();

		int direction = 0;
		// A short swipe under 100 px nudges the snap by one slot: press x 500, release 440 gives
		// -1, release 560 gives 1, and release 300 gives 0, which just snaps to the nearest slot.
		bool isNotTooMuchDrag = Mathf.Abs (eventData.pressPosition.x - eventData.position.x) < 100;

		if (eventData.pressPosition.x > eventData.position.x && isNotTooMuchDrag) 
		{
			direction = -1;
		}
		else if (eventData.pressPosition.x < eventData.position.x && isNotTooMuchDrag) 
		{
			direction = 1;
		}

		SetCharactersGroupInPosition (direction);
	}


	/// <summary>
	/// Re-enables the character's button and inserts it into the active order near the character's
	/// x. With direction -1 it goes before the leftmost visible button to its right, or at the end
	/// if there is none. With 1 it goes after the rightmost visible button to its left, or first.
	/// Any other direction puts it first. Example: with -1 and visible buttons 3 and 4 to the
	/// right, the mark is 3; buttons 3 and 4 become 4 and 5, and the character takes 3.
	/// </summary>
	public void AddCharacterToDock(CharacterProperty character, int direction, bool isOnStart = false)
	{

		// Converted into the dock's local space so it can be compared with button x values taken
		// the same way.
		float characterDockX = transform.InverseTransformPoint (character.transform.position).x;

		for (int i = 0; i < characterSelectionButtons.Count; i++) 
		{
			if (characterSelectionButtons [i].originalCharacter == character) 
			{
				characterSelectionButtons [i].SetButtonEnabled(true);

				characterSelectionButtons [i].AddCharacterToButton ();

				// In an empty dock the button simply becomes position 0.
				if (activeButtons.Count == 0) 
				{
					characterSelectionButtons [i].positionInDock = 0;
					activeButtons.Insert (0, characterSelectionButtons [i]);
					ReorderButtons (0, true);
					break;
				}

				int positionMark = 0;

				if (direction == -1) 
				{
					positionMark = activeButtons.Count;

					foreach (CharacterSelectionButton button in activeButtons) 
					{
						float buttonDockX = transform.InverseTransformPoint (button.transform.position).x;

						if (button.isVisibleOnScreen && buttonDockX > characterDockX && button.positionInDock < positionMark) 
						{
							positionMark = button.positionInDock;
						}
						
					}

				}
				else if (direction == 1) 
				{

					// -1 when no visible button lies to the left, so the character goes first.
					positionMark = -1;

					foreach (CharacterSelectionButton button in activeButtons) 
					{
						float buttonDockX = transform.InverseTransformPoint (button.transform.position).x;

						if (button.isVisibleOnScreen && buttonDockX < characterDockX && button.positionInDock >= positionMark) 
						{
							positionMark = button.positionInDock;
						}
						
					}
					positionMark++;
				}


				// Shifts every button at or after the mark up by one, so the list stays numbered
				// without gaps after the insert.
				foreach (CharacterSelectionButton button in activeButtons) 
				{
					if (button.positionInDock >= positionMark) 
					{
						button.positionInDock++;
					}
					
				}

				characterSelectionButtons [i].positionInDock = positionMark;
				activeButtons.Insert (positionMark, characterSelectionButtons [i]);

				// The snap target is moved one slot against direction.
				ReorderButtons (-direction, true);
				break;
			}
		}

		// isOnStart skips notifying the current location that the character left.
		if (!isOnStart) 
		{
			SceneLocationController.instance.actualLocation.OnCharacterLeft (character);
		}

	}

	public void HideCharacterSelectionDock()
	{
		for (int i = 0; i < activeButtons.Count; i++) 
		{
			activeButtons [i].GoDown ();
		}
	}




		
	/// <summary>
	/// Closes the dock, then shows or hides each button by its free-version flag; all are shown
	/// when appDefinition.isFullVersion is set.
	/// </summary>
	public void OnUserBoughtFullVersion()
	{
		slider.CloseDock (true);

		CreateCharacterButtons (true);
	}

	/// <summary>
	/// Snaps the group to a slot. Current x is rounded to a slot index, shifted by delta slots and
	/// scaled back; e.g. x 1.0 / 0.7 rounds to 1, delta -1 gives 0, so x is 0. Above five buttons
	/// it is clamped to the scroll bounds. Otherwise an even count uses 0.35 (half a slot) because
	/// ReorderButtons leaves even layouts half a slot left of centre, e.g. four buttons at
	/// -1.4..0.7 become -1.05..1.05. An odd count uses 0.
	/// </summary>
	public void SetCharactersGroupInPosition(float delta = 0, bool useTransition = true)
	{
		if (scrollTweener != null) 
		{
			scrollTweener.Kill ();
		}

		CalculateScrollBounds ();

		float x = Mathf.Round (charactersGroup.localPosition.x / spaceBetweenCharacters);

		x += delta;

		x *= spaceBetweenCharacters;

		if (activeButtons.Count > 5) 
		{
			x = Mathf.Clamp (x, minScrollDist, maxScrollDist);
		} 
		else if (activeButtons.Count % 2 == 0) 
		{
			x = 0.35f;
		} 
		else 
		{
			x = 0;
		}

		if (useTransition) 
		{
			// The tween calls UpdateButtonsInEdge every frame so the edge arrows follow the
			// animation.
			scrollTweener = charactersGroup.DOLocalMoveX (x, 0.5f).OnUpdate (UpdateButtonsInEdge).SetEase (Ease.OutExpo);
		}
		else
		{
			charactersGroup.localPosition = new Vector3 (x, charactersGroup.localPosition.y, charactersGroup.localPosition.z);
		}
	}





	/// <summary>
	/// Only acts while a pull is armed: disarms it and tweens the view back to posY with an
	/// overshoot, first killing any earlier pull tween.
	/// </summary>
	private void CancelCharacterPull()
	{
		if (canPullCharacter) 
		{
			canPullCharacter = false;

			if (pullTweener != null) 
			{
				pullTweener.Kill ();
				pullTweener = null;
			}
			pullTweener = actualButton.view.transform.DOLocalMoveY (actualButton.posY, 0.3f).SetEase (Ease.OutBack);
		}
	}

	private void UpdateButtonsInEdge()
	{
		foreach (CharacterSelectionButton button in activeButtons) 
		{
			button.CheckEdgePosition ();
		}
		SetArrows ();
	}

	/// <summary>
	/// Moves the character out of the dock: the button is disabled, the character is reparented to
	/// the current location, and the touch is handed to it so the drag continues on the character.
	/// It is placed on the pointer's camera ray at the distance from the camera to a point 3.5
	/// units ahead of the character along the camera's forward axis. Its button is then removed and
	/// the remaining positions closed up.
	/// </summary>
	private void PullCharacterFromDock (PointerEventData eventData)
	{
		actualButton.SetButtonEnabled(false);

		actualCharacter.transform.SetParent (SceneLocationController.instance.actualLocation.transform);
		actualCharacter.PullCharacterFromSelectionBar ();
		Interactable.TransferTouch (eventData, actualCharacter.gameObject);
		
		actualCharacter.MoveToNewLocation (SceneLocationController.instance.actualLocation);
		EffectsController.instance.ShowSmokeParticles (eventData.position);

		float distanceToCamera = Vector3.Distance (actualCharacter.transform.position + Camera.main.transform.forward * 3.5f, Camera.main.transform.position);

		Ray ray = Camera.main.ScreenPointToRay (eventData.position);
		actualCharacter.transform.position = ray.GetPoint (distanceToCamera);
		actualCharacter.stateController.SetState (CharacterState.Idle);
		actualCharacter.GetComponent<Interactable> ().betweenInteractablesCollider.enabled = false;

		activeButtons.Remove (actualButton);

		foreach (CharacterSelectionButton button in characterSelectionButtons) 
		{
			// Runs over every button, not only active ones, and leaves the removed button's own
			// number unchanged.
			if (button.positionInDock > actualButton.positionInDock)
			{
				button.positionInDock--;
			}
		}

		ReorderButtons (0, true);
	}

	private void SetActiveButtons(bool useTransition = true)
	{
		UpdateActiveButtons ();
		ReorderButtons (0, useTransition);
	}

	/// <summary>
	/// A button is active when its GameObject is active and its character is not in the current
	/// room; positions are renumbered 0..n-1 in characterSelectionButtons order.
	/// </summary>
	private void UpdateActiveButtons()
	{

		activeButtons.Clear ();
		foreach (CharacterSelectionButton button in characterSelectionButtons) 
		{
			if (button.gameObject.activeSelf && !button.CheckIfCharacterIsInActualRoom()) 
			{
				activeButtons.Add (button);
			}
		}

		for (int i = 0; i < activeButtons.Count; i++) 
		{
			activeButtons [i].positionInDock = i;
		}
	}

	/// <summary>
	/// Lays buttons out from firstCharXPos = floor(n/2) * -spacing, e.g. five buttons sit at -1.4,
	/// -0.7, 0, 0.7 and 1.4. Buttons that are mid-animation, or any button when transitions are
	/// off, jump straight into place. The group is then snapped with the given delta.
	/// </summary>
	private void ReorderButtons(float delta = 0, bool useTransition = true)
	{
		float firstCharXPos = Mathf.Floor (activeButtons.Count / 2f) * -spaceBetweenCharacters;
       
		foreach(CharacterSelectionButton button in activeButtons)
		{
			if (button.isAnimating || !useTransition )
			{
				button.transform.localPosition = new Vector3 (firstCharXPos + button.positionInDock * spaceBetweenCharacters, 0f, 0f);
			}
			else 
			{
				button.transform.DOLocalMoveX (firstCharXPos + button.positionInDock * spaceBetweenCharacters, 0.5f).SetEase (Ease.OutExpo);
			}
		}
		SetCharactersGroupInPosition (delta, useTransition);
	}

	/// <summary>
	/// Each arrow is shown when at least one active button reports it is cut off on that side
	/// (edgeSide -1 or 1).
	/// </summary>
	private void SetArrows()
	{
		bool isArrowLeftUsed = false;
		bool isArrowRightUsed = false;

		foreach (CharacterSelectionButton button in activeButtons) 
		{
			if (button.edgeSide == -1)
			{
				isArrowLeftUsed = true;
			}
			else if (button.edgeSide == 1)
			{
				isArrowRightUsed = true;
			}
		}

		leftCharacterArrow.SetActive (isArrowLeftUsed);
		rightCharacterArrow.SetActive (isArrowRightUsed);
	}

	/// <summary>
	/// The scroll range covers the buttons beyond five, split across both sides; e.g. eight buttons
	/// give (8-5)/2 = 1.5, so min is floor(1.5) * -0.7 = -0.7 and max is ceil(1.5) * 0.7 = 1.4.
	/// </summary>
	private void CalculateScrollBounds()
	{
		if (activeButtons.Count > 5) 
		{
			minScrollDist = Mathf.Floor ((activeButtons.Count-5) / 2f) * -spaceBetweenCharacters;
			maxScrollDist = Mathf.Ceil ((activeButtons.Count-5) / 2f) * spaceBetweenCharacters;
		} 
		else 
		{
			minScrollDist = 0;
			maxScrollDist = 0;
		}
	}

	private void CreateCharacterButtons(bool userBoughtFullVersion = false)
	{
		// only show characters that come in free version
		foreach(CharacterSelectionButton button in characterSelectionButtons)
		{
			button.gameObject.SetActive (button.isIncludedInFreeVersion || GameManager.instance.appDefinition.isFullVersion);
		}

	}


	/// <summary>
	/// Places bottomRightAnchor at the viewport's bottom-right corner 5.5 units from the camera and
	/// uses its local x as half the dock width. bottomAnchor is aligned to the same height at the
	/// centre, and the dock button sits 0.5 in from the right edge.
	/// </summary>
	private void Start()
	{
		CreateCharacterButtons ();
		SetActiveButtons (true);

		bottomRightAnchor.position = Camera.main.ViewportToWorldPoint (new Vector3 (1, 0, 5.5f));

		halfWidth = bottomRightAnchor.localPosition.x;

		bottomAnchor.localPosition = new Vector3 (0, bottomRightAnchor.localPosition.y, 5.5f);

		dockButton.localPosition = new Vector3 (halfWidth - 0.5f, -0.07f, 0);
	}









}
