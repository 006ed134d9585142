/*
 * Plays the particle system while a touch lasts, and stops it at Start so it is not running before
 * the first touch.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShowParticlesOnTouchEvent : TouchEvent
{
	public ParticleSystem particles;

	public override bool OnTouchStarted (PointerEventData eventData)
	{
		particles.Play();
		return false;
	}

	public override bool OnTouchEnded (PointerEventData eventData)
	{
		particles.Stop();
		return false;
	}

	void Start()
	{
		particles.Stop ();
	}
}
