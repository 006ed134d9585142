using UnityEngine;
using ZenraNia;

public class SwitchViewOnStorableEvent : MonoBehaviour, IStorableEvent
{
	public GameObject viewOnStored;
	public GameObject viewOnReleased;

	void IStorableEvent.OnReleased (ReceiverStorage storage)
	{
		viewOnStored.gameObject.SetActive (false);
		viewOnReleased.gameObject.SetActive (true);
	}

	void IStorableEvent.OnStored (ReceiverStorage storage)
	{
		viewOnStored.gameObject.SetActive (true);
		viewOnReleased.gameObject.SetActive (false);
	}

	/// <summary>
	/// Starts in the released view until a storage event says otherwise.
	/// </summary>
	void Awake()
	{
		viewOnStored.gameObject.SetActive (false);
		viewOnReleased.gameObject.SetActive (true);
	}
}
