/*
 * Shows or hides a target object to follow the ambient light. It listens for the turn-on and
 * turn-off messages while enabled, and it syncs to the current light state each time it is
 * enabled.
 */
using ZenraNia;
using UnityEngine;

public class AmbientLightReaction : MonoBehaviour
{
    public GameObject target;

    private void CheckLightState()
    {
	    target.SetActive(AmbientLight.LightIsTurnedOn);
    }

    private void TurnOnLights()
    {
        target.SetActive(true);
    }

    private void TurnOffLights()
    {
	    target.SetActive(false);
    }

    private void OnEnable()
    {
        MessageKit.AddObserver(AmbientLight.AmbientLightTurnOnMessage, TurnOnLights);
        MessageKit.AddObserver(AmbientLight.AmbientLightTurnOffMessage, TurnOffLights);

	    // Messages sent while this component was disabled were missed, so the current state is
	    // read directly here.
	    CheckLightState();
    }

    private void OnDisable()
    {
        MessageKit.RemoveObserver(AmbientLight.AmbientLightTurnOnMessage, TurnOnLights);
        MessageKit.RemoveObserver(AmbientLight.AmbientLightTurnOffMessage, TurnOffLights);
    }

    private void OnDestroy()
    {
        MessageKit.RemoveObserver(AmbientLight.AmbientLightTurnOnMessage, TurnOnLights);
        MessageKit.RemoveObserver(AmbientLight.AmbientLightTurnOffMessage, TurnOffLights);
    }
}
