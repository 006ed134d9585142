using DG.Tweening;
using UnityEngine;

/// <summary>
/// Class that controls the states and behaviour of the mushroom when interacting with an snow ice cube or the fire extinguiser.
/// </summary>
public class ForestMushroom : MonoBehaviour, IDisposableEvent
{
    public GameObject rawMushroomView;
    public GameObject cookedMushroomView;
    public ParticleSystem steamParticles;

    private AudioSource mushroomCookingSource;

    private bool isCooked = false;
    private bool isCooking = false;
    /// <summary>
    /// Counts frames, not seconds, so cooking time depends on frame rate; resets and stops set it
    /// to 100.
    /// </summary>
    private int framesToCook = 50;

    /// <summary>
    /// Resets the mushroom when it's disposed.
    /// </summary>
    void IDisposableEvent.OnDisposeEnd()
    {
        StopCooking();
        ResetView();
    }

    public void StartCooking()
    {
        // Repeated calls while cooking, or after cooking, must not restart the looping sound.
        if (isCooked || isCooking)
        {
            return;
        }

        isCooking = true;
        steamParticles.Play();
        mushroomCookingSource = GameManager.instance.soundKit.PlayClip(SceneSound.instance.mushroomCooking);
        mushroomCookingSource.loop = true;
    }
    public void StopCooking()
    {
        isCooking = false;
        // Leaving the fire resets progress, so cooking must happen in one uninterrupted stay.
        framesToCook = 100;
        steamParticles.Stop();

        if(mushroomCookingSource != null)
        {
            mushroomCookingSource.Stop();
            mushroomCookingSource.loop = false;
            // The kit may play the next clip on this source, so it is no longer the mushroom's to stop.
            mushroomCookingSource = null;
        }
    }

    private void HandleEaseFunction(float time, float duration, float overshootOrAmplitude, float period)
    {
    }

    void IDisposableEvent.OnDisposeStart()
    {
    }

    /// <summary>
    /// Resets the mushroom to its default status.
    /// </summary>
    private void ResetView()
    {
        // The cooked view starts at 0.6 scale so CookMushroom can bounce it up to full size.
        cookedMushroomView.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        rawMushroomView.SetActive(true);
        cookedMushroomView.SetActive(false);
        steamParticles.Stop();

        isCooked = false;
        framesToCook = 100;
    }

    public void CookMushroom()
    {
        isCooked = true;
        isCooking = false;

        rawMushroomView.SetActive(false);
        cookedMushroomView.SetActive(true);

        cookedMushroomView.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutElastic);

        steamParticles.Stop();
        if (mushroomCookingSource != null)
        {
            mushroomCookingSource.Stop();
            mushroomCookingSource.loop = false;
            // The kit may play the next clip on this source, so it is no longer the mushroom's to stop.
            mushroomCookingSource = null;
        }
        GameManager.instance.soundKit.PlayClip(SceneSound.instance.mushroomCooked);
    }

    #region Monobehaviour
    // Update is called once per frame
    void Update()
    {
        if(isCooking && !isCooked)
        {
            framesToCook--;
            if(framesToCook <= 0)
            {
                CookMushroom();
            }
        }
    }

    private void Start()
    {
        ResetView();
    }
    #endregion
}
