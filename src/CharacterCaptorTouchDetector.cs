using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Touch area of a captor, enabled only while it holds a character: a drag on the seat pulls the
/// character out, and the same finger goes on dragging it.
/// </summary>
public class CharacterCaptorTouchDetector : MonoBehaviour, IBeginDragHandler, IDragHandler
{
	public Collider touchCollider;

	private CharacterCaptor characterCaptor;

	public void OnBeginDrag (PointerEventData eventData)
	{
		characterCaptor.ReleaseCapturedCharacter (eventData);
	}

	public void OnDrag (PointerEventData eventData)
	{
		// do nothing: the drag goes on from the released character
	}

	void Awake()
	{
		characterCaptor = GetComponentInParent<CharacterCaptor>();
	}
}
