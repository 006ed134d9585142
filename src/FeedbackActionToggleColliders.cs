/*
 * Each tap enables or disables every collider on the target and its children; Start inverts the
 * flag so its first toggle applies activeOnStart.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FeedbackActionToggleColliders : MonoBehaviour, IFeedbackAction 
{
	public GameObject target;
	public bool activeOnStart;

	bool isColliderActive;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		ToggleColliders ();
	}

	void ToggleColliders()
	{
		isColliderActive = !isColliderActive;

		foreach(Collider collider in target.GetComponentsInChildren<Collider>())
		{
			collider.enabled = isColliderActive;
		}
	}

	void Start()
	{
		isColliderActive = !activeOnStart;
		ToggleColliders ();
	}
}
