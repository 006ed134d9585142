/*
 * Fruit sitting on a tree rustles the leaves on its first touch. After disposal it registers with
 * its respawn location, which later puts it back at its starting position on the tree.
 */
using DG.Tweening;
using ZenraNia;
using UnityEngine;
using UnityEngine.EventSystems;

public class ForestTreeFruit : TouchEvent, IDisposableEvent, ILocationSpawnable
{
	public LocationController respawnLocation;
	public GameObject leaves;

	private Interactable interactable;
	private Vector3 startingPosition;

	private bool isOnTree;

	public override bool OnTouchStarted(PointerEventData eventData = null)
	{
		if (isOnTree)
		{
			// Turning the leaves object off and then on restarts it, so its effect replays from
			// the beginning.
			leaves.SetActive(false);
			leaves.SetActive(true);
			isOnTree = false;

			GameManager.instance.soundKit.PlayClip(SceneSound.instance.treeLeaves);
		}

		return false;
	}

	void ILocationSpawnable.OnLocationEntered()
	{
		interactable.SetBusy(false);
		transform.localPosition = startingPosition;
		interactable.interactableRigidbody.isKinematic = false;
		interactable.interactableRigidbody.velocity = Vector3.zero;
		interactable.interactableRigidbody.useGravity = false;
		interactable.surfaceCollider.isTrigger = false;
		isOnTree = true;
		interactable.gameObject.SetActive(true);
	}

	void IDisposableEvent.OnDisposeStart()
	{
	}

	void IDisposableEvent.OnDisposeEnd()
	{
		respawnLocation.AddSpawnableToList(this);
	}

	private void Start()
	{
		isOnTree = true;
		leaves.SetActive(false);
		interactable = GetComponent<Interactable>();
		// The start position is local and read once, so every respawn returns the fruit to where
		// it began within its parent.
		startingPosition = transform.localPosition;
	}
}
