using UnityEngine;

public class StoreChildrenOnEnable : MonoBehaviour
{
	public ReceiverStorage storage;

	void OnEnable()
	{
		// The count is taken first. Storing moves each child out from under this transform, so the
		// next child to read comes after the ones left behind: i less the number stored so far.
		int count = transform.childCount;
		for (int i = 0; i < count; i++) {

			Interactable it = transform.GetChild (i - (count - transform.childCount)).GetComponent<Interactable> ();
			if (storage.CheckFreeSpace (it))
			{
				it.SetBusy (false);
				it.interactableRigidbody.isKinematic = false;
				it.interactableRigidbody.velocity = Vector3.zero;
				it.surfaceCollider.isTrigger = false;
				it.gameObject.SetActive (true);

				storage.StoreInteractable (it.storable, true);
			}

		}
	}
}
