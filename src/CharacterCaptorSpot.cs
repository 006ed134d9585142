using System;
using UnityEngine;

/// <summary>
/// One seat of a captor for characters of one age: the local position and rotation under the captor's
/// parent and the pose to show.
/// </summary>
[Serializable]
public class CharacterCaptorSpot
{
    public CharacterAge characterAge;
    public CharacterState characterState;
    public Vector3 characterPosition;
    public Vector3 characterRotation;
}
