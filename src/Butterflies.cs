/*
 * Animates a butterfly each frame: it flaps two wing transforms on a sine wave, turns the object
 * around the world origin, and bobs its height on a second sine.
 */
using UnityEngine;

/// <summary>
/// Class with butterflies' behaviour.
/// </summary>
public class Butterflies : MonoBehaviour
{
    public Transform WingR;
    public Transform WingL;

    private float _Time;
    private Vector3 posOffset = new Vector3();
    private Vector3 tempPos = new Vector3();

    public float _Angle = 60f;
    public float _Period = .05f;
    public float _Offset = 20f;
    public float _Speed = 100f;
    public float degreesPerSecond = 15.0f;
    public float amplitude = 0.5f;
    public float frequency = 1f;
    public float altitude = 1f;

    void Start()
    {
    }

    void Update()
    {

        _Time += Time.deltaTime;
        // _Time adds up frame time, so the flap wave repeats every 2π × _Period seconds, about
        // 0.31 s at the default 0.05.
        float _Wave = Mathf.Sin(_Time / _Period);

        // With _Angle 60 and _Offset 20, the right wing swings between 100 and 220 degrees on Z,
        // and the mirrored left wing spans -40 to 80.
        WingR.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f + _Wave * _Angle - _Offset));
        WingL.localRotation = Quaternion.Euler(new Vector3(0f, 0f, _Wave * -_Angle + _Offset));

        transform.RotateAround(Vector3.zero, Vector3.up, _Speed * Time.deltaTime);

        tempPos = posOffset;
        // At frequency 1, amplitude 0.5 and altitude 1, the height cycles every 2 s between 0.5
        // and 1.5 above posOffset.
        tempPos.y += Mathf.Sin(Time.fixedTime * Mathf.PI * frequency) * amplitude + altitude;
        transform.localPosition = tempPos;
    }
}
