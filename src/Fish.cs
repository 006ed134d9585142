/*
 * Holds a fish's turning flag and forward speed for FishesAI.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
    public bool turning = false;
    public float speed = 0.001f;
}
