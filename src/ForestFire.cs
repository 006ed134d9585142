using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Class with the behaviour of the forest fire.
/// </summary>
public class ForestFire : MonoBehaviour, IPointerClickHandler
{
    public GameObject particles;
    public Collider fireReactionCollider;

    /// <summary>
    /// The fire starts lit; the reaction collider follows this flag, so a put-out fire stops
    /// reacting to drags.
    /// </summary>
    bool isFireLit = true;

    /// <summary>
    /// When an extinguisher is dragged over, does the animation.
    /// </summary>
    public void OnDragExtinguisher()
    {
        // Only a lit fire reacts, so repeated drags play the sound once.
        if (isFireLit)
        {
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.fireOff);
            isFireLit = false;

            UpdateView();
        }
    }

    /// <summary>
    /// When the forest enters, it updates its view.
    /// </summary>
    public void OnForestEntered()
    {
        UpdateView();
    }

    /// <summary>
    /// On user's tap the fire state update and show smoke particles.
    /// </summary>
    /// <param name="eventData">Pointer event data.</param>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        // Taps toggle the fire both ways, unlike the extinguisher, which only puts it out.
        isFireLit = !isFireLit;

        GameManager.instance.soundKit.PlayClip(SceneSound.instance.smokeBurst);
        EffectsController.instance.ShowSmokeParticles(Camera.main.WorldToScreenPoint(particles.transform.position));

        UpdateView();
    }

    private void UpdateView()
    {
        particles.SetActive(isFireLit);
        fireReactionCollider.enabled = isFireLit;
    }
}
