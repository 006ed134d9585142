/*
 * Animates the title screen. Show first resets every element to hidden, using zero scale or zero
 * alpha, and activates the object. It then starts DOTween tweens with delays staggered from 0.1 s
 * to 0.8 s, so the background and hotel, the vacation element, the palms, stories, spotlights and
 * play button appear one after another. Update runs every frame while the object is active, drives
 * idle motion from Time.time and alternates the two background light objects on a frame counter.
 * Show resets that counter and the light state, so each showing starts with light set 1 visible.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class GameTitleController : MonoBehaviour
{
    public RectTransform spotLightLTransform;
    public Image spotLightLImage;
    public RectTransform spotLightRTransform;
    public Image spotLightRImage;
    public RectTransform backgroundTransform;
    public GameObject backgroundLights1;
    public GameObject backgroundLights2;
    public RectTransform leftPalm;
    public RectTransform rightPalm;
    public RectTransform vacationTransform;
    public RectTransform hotelTransform;
    public RectTransform storiesTransform;
    public Image storiesImage;
    public RectTransform buttonPlayTransform;
    public Image buttonPlayImage;

    private Tween timerAnimation;

    private int framesToSwitchLights = 30;
    private bool isLight1Active = true;
    private int frameNum;

    public void Show()
    {
        ResetAll();
        
        gameObject.SetActive(true);
        frameNum = 0;
        isLight1Active = true;
        backgroundLights1.SetActive(isLight1Active);
        backgroundLights2.SetActive(!isLight1Active);

        hotelTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.1f);
        backgroundTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.1f);
        vacationTransform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).SetDelay(0.2f);
        rightPalm.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).SetDelay(0.3f);
        leftPalm.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).SetDelay(0.4f);

        storiesTransform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutQuad).SetDelay(0.5f);
        // Over 0.4 s the stories element makes a single 20-unit-high jump to local position (0,
        // -104, 0), while it also scales up from 0.8 to 1.
        storiesTransform.DOLocalJump(new Vector3(0, -104, 0), 20, 1, 0.4f).SetEase(Ease.OutQuad).SetDelay(0.5f);

        storiesImage.DOFade(1f, 0.3f).SetEase(Ease.OutQuad).SetDelay(0.5f);

        spotLightRImage.DOFade(1f, 0.7f).SetEase(Ease.OutQuad).SetDelay(0.6f);
        spotLightLImage.DOFade(1f, 0.7f).SetEase(Ease.OutQuad).SetDelay(0.6f);

        buttonPlayImage.DOFade(1f, 0.5f).SetEase(Ease.OutQuad).SetDelay(0.8f);

    }

    private void ResetAll()
    {
        rightPalm.localScale = Vector3.zero;
        leftPalm.localScale = Vector3.zero;
        vacationTransform.localScale = Vector3.zero;
        hotelTransform.localScale = Vector3.zero;
        backgroundTransform.localScale = Vector3.zero;

        // The stories colour with alpha 0 is also copied onto the play button and both spotlights,
        // so those three take the stories image's RGB. The DOFade calls in Show then raise only
        // their alpha back to 1.
        Color stories = storiesImage.color;
        stories.a = 0;
        storiesImage.color = stories;
        storiesTransform.localScale = new Vector3(0.8f,0.8f,0.8f);

        buttonPlayImage.color = stories;
        spotLightRImage.color = stories;
        spotLightLImage.color = stories;
    }

    private void Update()
    {
        // Slightly oscillate the 'stories' element.
        float storiesRotationZ = 2 * Mathf.Sin(3 * Time.time);
        storiesTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, storiesRotationZ));

        // Move the vacation element for a floating result
        float vacationLocalYPos = 320 + 6f * Mathf.Cos(1.5f * Time.time);
        // The vacation element's y swings between 314 and 326, with a period of 2π/1.5, about 4.2
        // s.
        vacationTransform.localPosition = new Vector3(0, vacationLocalYPos, 0);

        // Play button - pulse effect
        float pulseX = 1 + 0.02f  * Mathf.Cos(8 * (Time.time));
        // pulseY mirrors pulseX, so when X is 1.02, Y is 0.98, which gives a squash-and-stretch
        // pulse.
        float pulseY = 1 - 0.02f  * Mathf.Cos(8 * (Time.time));
        buttonPlayTransform.localScale = new Vector3(pulseX, pulseY, 1);

        // Spotlights - rotate in oppose directions
        float spotLightZ = 35 * Mathf.Sin((Time.time));
        spotLightLTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, spotLightZ));
        // The spotlights swing up to 35 degrees each way over a period of 2π, about 6.3 s, and
        // always mirror each other.
        spotLightRTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -spotLightZ));

        // Rotate palms toward the inside in opposite directions each at a diffrent phase
        float palmZ = 2 * Mathf.Cos(2 * Time.time);

        leftPalm.localRotation = Quaternion.Euler(new Vector3(0, 0, palmZ));
        rightPalm.localRotation = Quaternion.Euler(new Vector3(0, 0, -palmZ));

        frameNum++;
        // The lights switch after framesToSwitchLights + 1 frames. With 30, the counter runs 1 to
        // 31 and flips on the 31st frame, so the rate depends on frame rate: about 0.5 s at 60
        // fps.
        if(frameNum > framesToSwitchLights)
        {
            // reset frames counter and switch background lights
            frameNum = 0;
            isLight1Active = !isLight1Active;
            backgroundLights1.SetActive(isLight1Active);
            backgroundLights2.SetActive(!isLight1Active);
       }
    }
}
