using UnityEngine;

public class TimeSpeed : MonoBehaviour {
	public float Speed = 0.5f;

	// Use this for initialization
	void Start () {
		Time.timeScale = Speed;
	}
	
	// Update is called once per frame
	void Update () {
		// Applied every frame, so any other timeScale change is overwritten while enabled. 0.5
		// means half speed.
		Time.timeScale = Speed;
	}
}
