using UnityEngine;

public class CameraFieldOfView : MonoBehaviour {
    // Minimum screen ratio for apply camera change
    public float minRatio = 2f;

    // Field of view applied when the screen ratio is above minRatio
	public int fieldOfView = 35;

	/// <summary>
	/// Awake update.
	/// </summary>
	private void Awake() {
		// Only screens wider than minRatio get the new field of view, for example 2436/1125 ≈
		// 2.17. This is checked once, in Awake.
		if (Camera.main.aspect > minRatio)
			Camera.main.fieldOfView = fieldOfView;
	}
}
