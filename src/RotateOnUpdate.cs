/*
 * Rotates a target, or this object if none is set, by a fixed Euler amount every frame.
 */
using UnityEngine;

public class RotateOnUpdate : MonoBehaviour
{
    public Transform target;
    public Vector3 rotationDelta;
    
	void Update ()
	{
		target.Rotate(rotationDelta);
	}

	private void Start()
	{
		if (target == null)
		{
			target = transform;
		}
	}
}
