/*
 * Drives scene lighting from a normalized time of day. Each UpdateLight call sets the ambient
 * colour, the glow alpha, the sea brightness and the sunbeam alpha from the passed value. A global
 * message is posted only when the value crosses the lights-on threshold.
 */
using UnityEngine;
using ZenraNia;

public class AmbientLight : MonoBehaviour
{
    public static readonly int AmbientLightTurnOnMessage = 100001;
    public static readonly int AmbientLightTurnOffMessage = 100002;

    /// <summary>
    /// Static, so it is shared by every instance. It makes the on and off messages fire only on a
    /// crossing, not on every call.
    /// </summary>
    public static bool LightIsTurnedOn { get; private set; }

    public Gradient ambientColor;
    public AnimationCurve glowIntensity;
    public Material glowMaterial;
    public Material seaMaterial;

    [Range(0f,1f)]
    public float hourToTurnOnLights;

    public ParticleSystem[] outdoorSunbeams;
    public float actualDayTime = 1f;

    public void UpdateLight(float dayTime)
    {
        RenderSettings.ambientLight = ambientColor.Evaluate(dayTime);

        //Glow
        Color glowColor = glowMaterial.GetColor("_TintColor");
        glowColor.a = glowIntensity.Evaluate(dayTime);
        glowMaterial.SetColor("_TintColor", glowColor);

        //Sea Light
        float light = 1.1f + (dayTime * 0.9f);
        // Sea light rises linearly from 1.1 at dayTime 0 to 2.0 at dayTime 1.
        seaMaterial.SetFloat("_Light", light);

        // A dayTime exactly equal to the threshold matches neither branch, so the state stays as
        // it was.
        if (dayTime > hourToTurnOnLights && !LightIsTurnedOn) {
            MessageKit.Post(AmbientLightTurnOnMessage);
            LightIsTurnedOn = true;
        }
        else if (dayTime < hourToTurnOnLights && LightIsTurnedOn)
        { 
            MessageKit.Post(AmbientLightTurnOffMessage);
            LightIsTurnedOn = false;
        }

        actualDayTime = dayTime;

        for (int i = 0; i < outdoorSunbeams.Length; i++)
        {
            Color sunbeamColor = outdoorSunbeams[i].startColor;
            // Sunbeams fade as the day advances: alpha is 0.11 at 0, 0.055 at 0.5 and 0 at 1.
            sunbeamColor.a = 0.11f * (1f - actualDayTime);
            outdoorSunbeams[i].startColor = sunbeamColor;
        }
    }
}
