using DG.Tweening;
using UnityEngine;

/// <summary>
/// One slot of the character dock. Its view holds originalCharacter while the character is in the dock;
/// it pops up when the dock opens and goes down when it closes, and takes drags only while up. It
/// registers itself with the dock and the character on Awake.
/// </summary>
public class CharacterSelectionButton : MonoBehaviour
{
	public CharacterProperty originalCharacter;
	public GameObject view;
	public GameObject buttonTouchDetector;
	public bool isIncludedInFreeVersion;

	/// <summary>
	/// Below its rest height by this much, the view is down out of sight.
	/// </summary>
	public float hiddenOffsetY = 1.5f;

	/// <summary>
	/// Rest height of the view, taken on Awake.
	/// </summary>
	public float posY { get; private set; }
	public int positionInDock { get; set; }
	public bool isVisibleOnScreen { get; private set; }
	/// <summary>
	/// -1 past the left end of the visible strip, 1 past the right end, 0 on it.
	/// </summary>
	public int edgeSide { get; private set; }
	public bool isAnimating { get; private set; }

	private CharacterSelectionDock dock;

	public void Pop(float delay)
	{
		AddCharacterToButton ();
		SetButtonEnabled (true);
		CheckEdgePosition ();
		MoveView (posY, delay, Ease.OutBack);
	}

	public void GoDown()
	{
		SetButtonEnabled (false);
		MoveView (posY - hiddenOffsetY, 0, Ease.InBack);
	}

	public void SetButtonEnabled(bool isEnabled)
	{
		buttonTouchDetector.SetActive (isEnabled);
	}

	/// <summary>
	/// Puts the character in the dock, under this button's view. A button already enabled (one added to
	/// the open dock) has its view at the rest height at once; Pop enables after this and raises it.
	/// </summary>
	public void AddCharacterToButton()
	{
		originalCharacter.SetCharacterInSelectionBar ();
		if (buttonTouchDetector.activeSelf)
		{
			view.transform.localPosition = new Vector3 (view.transform.localPosition.x, posY, view.transform.localPosition.z);
		}
	}

	public void CheckEdgePosition()
	{
		float dockX = dock.transform.InverseTransformPoint (transform.position).x;
		edgeSide = 0;
		if (dockX < -CharacterSelectionDock.visibleCharacterMargin)
		{
			edgeSide = -1;
		}
		else if (dockX > CharacterSelectionDock.visibleCharacterMargin)
		{
			edgeSide = 1;
		}
		isVisibleOnScreen = edgeSide == 0;
	}

	public bool CheckIfCharacterIsInActualRoom()
	{
		return SceneLocationController.instance.actualLocation.CheckIfCharacterIsInLocation (originalCharacter);
	}

	private void MoveView(float y, float delay, Ease ease)
	{
		isAnimating = true;
		view.transform.DOLocalMoveY (y, 0.3f).SetDelay (delay).SetEase (ease).OnComplete (() => isAnimating = false);
	}

	void Awake()
	{
		dock = GetComponentInParent<CharacterSelectionDock> ();
		dock.characterSelectionButtons.Add (this);
		originalCharacter.selectionButton = this;
		posY = view.transform.localPosition.y;
		// The dock starts closed, with the view down and untouchable.
		SetButtonEnabled (false);
		view.transform.localPosition = new Vector3 (view.transform.localPosition.x, posY - hiddenOffsetY, view.transform.localPosition.z);
	}
}
