using UnityEngine;

public class StoreChildrenOnEnable : MonoBehaviour
{
	public ReceiverStorage storage;

	void OnEnable()
	{
		// The count is taken first and child 0 is read each time, since storing moves each child
		// out from under this transform.
		int count = transform.childCount;
		for (int i = 0; i < count; i++) {

			Interactable it = transform.GetChild (0).GetComponent<Interactable> ();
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
