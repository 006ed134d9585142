/*
 * Sends every child of the chair group around a looping Catmull-Rom path, each with a different
 * start time, and pauses or resumes their tweens with this object's enable state.
 */
using DG.Tweening;
using UnityEngine;

public class Skilift : MonoBehaviour 
{
	public Transform skiChairsGroup;

	Vector3 leftPosition = new Vector3(-15.0f, 5.27f, -2f);
	Vector3 rightPosition = new Vector3(-0.75f, 3.988892f, -2f);
	Vector3 [] path = new Vector3[]
	{
		new Vector3(5.9f, 153.5f, 4.4f),
		new Vector3(5.3f, 153.5f, 3),
		new Vector3(3.9f, 153.5f, 2.4f),
		new Vector3(2, 153.66f, 2.4f),
		new Vector3(-3.75f, 154.2f, 2.4f),
		new Vector3(-9.5f, 154.73f, 2.4f),
		new Vector3(-11.4f, 154.9f, 2.4f),
		new Vector3(-12.8f, 154.9f, 3),
		new Vector3(-13.4f, 154.9f, 4.4f),
		new Vector3(-12.8f, 154.9f, 5.78f),
		new Vector3(-11.4f, 154.9f, 6.4f),
		new Vector3(-9.5f, 154.73f, 6.4f),
		new Vector3(-3.75f, 154.2f, 6.4f),
		new Vector3(2, 153.66f, 6.4f),
		new Vector3(3.9f, 153.5f, 6.4f),
		new Vector3(5.3f, 153.5f, 5.78f),
		new Vector3(5.9f, 153.5f, 4.4f)
	};

	float timeTravel = 30f;

	void Start()
	{
		for (int i = 0; i < skiChairsGroup.childCount; i++)
		{
			// Each chair's delay is an equal share of the 30 s trip: with three chairs, the delays
			// are 0, 10 and 20 s.
			StartTravel (skiChairsGroup.GetChild (i), (timeTravel/skiChairsGroup.childCount)*i, i);
		}
	}

	private void OnEnable()
	{
		for (int i = 0; i < skiChairsGroup.childCount; i++)
		{
			// DOTween finds the tweens by the chair transform they animate.
			DOTween.Play (skiChairsGroup.GetChild (i));
		}
	}

	private void OnDisable()
	{
		for (int i = 0; i < skiChairsGroup.childCount; i++)
		{
			DOTween.Pause (skiChairsGroup.GetChild (i));
		}
	}
		
	void StartTravel(Transform skiChair, float delay, int i)
	{
		skiChair.position = path[0];
		Tween travelTween = skiChair.DOPath (path, timeTravel, PathType.CatmullRom, PathMode.Full3D, 1, Color.red)
			.SetLookAt(0.01f, Vector3.back)
			.SetOptions (true, AxisConstraint.None, AxisConstraint.X)
			.SetDelay (delay)
			.SetEase(Ease.Linear)
			.SetLoops(-1);
		// Goto moves each tween straight to timeTravel minus its delay and keeps it playing; for
		// delays 0, 10 and 20 the targets are 30, 20 and 10 s.
		travelTween.Goto (timeTravel - delay, true);
	}
}
