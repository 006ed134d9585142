/*
 * Shows one of two views depending on whether the object is stored, starting from Awake with the
 * released view.
 */
using UnityEngine;
using ZenraNia;

public class SwitchViewOnStorableEvent : MonoBehaviour, IStorableEvent
{
	public GameObject viewOnStored;
	public GameObject viewOnReleased;

	void IStorableEvent.OnReleased (ReceiverStorage storage)
	{
		viewOnStored.SetActive (false);
		viewOnReleased.SetActive (true);
	}

	void IStorableEvent.OnStored (ReceiverStorage storage)
	{
		viewOnStored.SetActive (true);
		viewOnReleased.SetActive (false);
	}

	void Awake()
	{
		viewOnStored.SetActive (false);
		viewOnReleased.SetActive (true);
	}
}
