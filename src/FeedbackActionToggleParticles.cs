/*
 * Each tap switches the particle system between playing and stopped; Start applies
 * isEnabledOnStart, and OnEnable reapplies the stored state when the object is enabled again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FeedbackActionToggleParticles : MonoBehaviour, IFeedbackAction 
{
	public ParticleSystem particles;
    public bool isEnabledOnStart;

    bool isEnabled;
 
	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
        isEnabled = !isEnabled;

        ShowParticles ();
	}

	void ShowParticles()
	{
		if (isEnabled)
			particles.Play ();
		else
			particles.Stop ();
	}

    void OnEnable()
    {
        ShowParticles();
    }

    void Start()
    {
        isEnabled = isEnabledOnStart;
        ShowParticles();
    }
}
