/*
 * When a location change is reported, snaps target to a start position and tweens it to the
 * transition position. The position captured in Awake is put back whenever the component is
 * disabled.
 */
using UnityEngine;
using ZenraNia;
using DG.Tweening;

public class LocationChangeMovement : MonoBehaviour, ILocationChangeTransition {

	/// <summary>
	/// Define the gameobject transform to operate.
	/// </summary>
	public Transform target;

	[Space(12)]
	[Header("Target Positions")]
	public Vector3 targetPositionOnStartTransition;
	public Vector3 targetPositionOnTransition;


	[Space(12)]
	[Header("Transition Properties")]
	public float    delay;
	public float    duration;
	public Ease     easingMethod;
	
	private Vector3 targetPositionOnAwake;

	#region ILocationChangeTransition implementation

	void ILocationChangeTransition.OnLocationChanged (){

		// Snapping first makes every run start from the same point, whatever an earlier tween left
		// behind.
		target.localPosition = targetPositionOnStartTransition;
		target.DOLocalMove(targetPositionOnTransition, duration).SetDelay(delay).SetEase(easingMethod);
	}

	#endregion
	

	void OnDisable(){

		target.localPosition = targetPositionOnAwake;
	}

	void Awake(){

		targetPositionOnAwake = target.localPosition;
	}
}
