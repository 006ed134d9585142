using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The drawer around the character dock: a tap on its button opens or closes the dock; it is hidden
/// during the intro and slides out and in behind the full-version lock.
/// </summary>
public class CharacterSelectionDockSlider : MonoBehaviour, IPointerClickHandler
{
	public CharacterSelectionDock dock;
	public Transform dockGroup;
	public float hiddenPositionY = -1.5f;

	public bool dockOpened { get; private set; }

	private float shownPositionY;

	public void OpenDock()
	{
		dockOpened = true;
		dock.Show ();
	}

	/// <summary>
	/// A forced close sends the buttons down even when the dock is already closed.
	/// </summary>
	public void CloseDock(bool force)
	{
		if (dockOpened || force)
		{
			dockOpened = false;
			dock.Hide ();
		}
	}

	public void HideDockForIntroduction()
	{
		dockGroup.localPosition = new Vector3 (dockGroup.localPosition.x, hiddenPositionY, dockGroup.localPosition.z);
	}

	public void ShowDockAfterIntroduction()
	{
		ShowDockAnimated ();
	}

	public void HideDockAnimated()
	{
		CloseDock (false);
		dockGroup.DOLocalMoveY (hiddenPositionY, 0.4f).SetEase (Ease.InBack);
	}

	public void ShowDockAnimated()
	{
		dockGroup.DOLocalMoveY (shownPositionY, 0.4f).SetEase (Ease.OutBack);
	}

	void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
	{
		if (dockOpened)
		{
			CloseDock (false);
		}
		else
		{
			OpenDock ();
		}
	}

	void Awake()
	{
		shownPositionY = dockGroup.localPosition.y;
	}
}
