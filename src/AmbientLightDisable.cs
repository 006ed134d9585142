/*
 * Shows the target only while ambient light is off: on enable it subscribes to the turn-on and
 * turn-off messages and syncs with the current light state, and it unsubscribes on disable and on
 * destroy.
 */
using UnityEngine;
using ZenraNia;

public class AmbientLightDisable : MonoBehaviour 
{
	// Target Object
	public GameObject target;

	void CheckLightState()
	{
		// The object is unsubscribed while disabled, so it may have missed messages and must read
		// the current state here.
		target.SetActive (!AmbientLight.LightIsTurnedOn);
	}

	void TurnOnLights()
	{
		target.SetActive (false);
	}

	void TurnOffLights()
	{
		target.SetActive (true);
	}

	void OnEnable()
	{
		MessageKit.AddObserver (AmbientLight.AmbientLightTurnOnMessage, TurnOnLights);
		MessageKit.AddObserver (AmbientLight.AmbientLightTurnOffMessage, TurnOffLights);

		CheckLightState ();
	}

	void OnDisable()
	{
		MessageKit.RemoveObserver (AmbientLight.AmbientLightTurnOnMessage, TurnOnLights);
		MessageKit.RemoveObserver (AmbientLight.AmbientLightTurnOffMessage, TurnOffLights);
	}

	void OnDestroy()
	{
		MessageKit.RemoveObserver (AmbientLight.AmbientLightTurnOnMessage, TurnOnLights);
		MessageKit.RemoveObserver (AmbientLight.AmbientLightTurnOffMessage, TurnOffLights);
	}
}
