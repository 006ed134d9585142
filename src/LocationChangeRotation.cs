/*
 * Rotation counterpart of the movement transition: on a location change it snaps target to a start
 * rotation and tweens it to the transition angles, restoring the rotation captured in Start when
 * disabled.
 */
using UnityEngine;
using ZenraNia;
using DG.Tweening;

public class LocationChangeRotation : MonoBehaviour, ILocationChangeTransition {

	public Transform target;

	[Space(12)]
	[Header("Target Rotations")]
	public Vector3 targetRotationOnStartTransition;
	public Vector3   targetRotationOnTransition;
	
	[Space(12)]
	[Header("Transition Properties")]
	public   float    delay;
	public   float    duration;
	public   Ease     easingMethod;

	private  Vector3  targetRotationOnStart;


	void ILocationChangeTransition.OnLocationChanged (){

		target.localRotation = Quaternion.Euler(targetRotationOnStartTransition);
		// DOLocalRotate takes Euler angles, matching how both inspector vectors are stored.
		target.DOLocalRotate(targetRotationOnTransition, duration).SetDelay(delay).SetEase(easingMethod);
	}

	void OnDisable(){

		target.localRotation = Quaternion.Euler(targetRotationOnStart);
	}

	void Start(){

		targetRotationOnStart = target.localRotation.eulerAngles;
	}
}
