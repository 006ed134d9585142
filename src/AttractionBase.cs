/*
 * Keeps a seated ride running while any of its seats holds a character. Seats report joins and
 * leaves, subclasses supply the motion through PlayAttractionAnimation, and OnAttractionStop
 * decides whether to loop again or go idle.
 */
using DG.Tweening;
using UnityEngine;

public class AttractionBase : MonoBehaviour
{
	public AttractionSeat[] seats;

	protected bool isAttractionEmpty = true;
	protected bool isAttractionRunning;

	protected Sequence attractionSequence;

	public void OnCharacterJoinedAttraction()
	{
		isAttractionEmpty = false;

		if (!isAttractionRunning)
			RunAttraction();
	}

	/// <summary>
	/// Recounts every seat rather than decrementing a counter, so the ride is marked empty only
	/// when no seat reports a character.
	/// </summary>
	public void OnCharacterLeftAttraction()
	{
		int numSeatsOccupied = 0;

		for (int i = 0; i < seats.Length; i++)
		{
			if (seats[i].isCharacterOnSeat)
				numSeatsOccupied += 1;
		}

		if (numSeatsOccupied == 0)
			isAttractionEmpty = true;
	}

	public void RunAttraction(bool isCalledFromOnEnable = false)
	{
		if (attractionSequence != null)
			attractionSequence.Kill();

		isAttractionRunning = true;
		PlayAttractionAnimation();
	}

	public void OnAttractionStop()
	{
		// A character who is still seated restarts the ride; otherwise it stays idle until the
		// next join.
		if (!isAttractionEmpty)
			RunAttraction();
		else
			isAttractionRunning = false;
	}

	public virtual void PlayAttractionAnimation()
	{
	}

	public virtual void ResetAttraction()
	{
		
	}

	private void OnEnable()
	{
		ResetAttraction();

		// Recounting occupancy on enable decides whether the ride resumes or stays idle.
		OnCharacterLeftAttraction();

		if (!isAttractionEmpty)
		{
			RunAttraction(true);
		}
		else
			isAttractionRunning = false;
	}

	private void OnDisable()
	{
		if (attractionSequence != null)
			attractionSequence.Kill();

		ResetAttraction();
	}
}
