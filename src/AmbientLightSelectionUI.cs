/*
 * Drives a collapsible slider that sets the ambient light level. Show and Hide slide the whole
 * panel in and out, and Expand swaps the collapsed icon for the slider. A countdown tween
 * collapses the slider again three seconds after the last interaction. Touch handlers drag the
 * knob horizontally, map its position to a 0..1 value, tint the knob from a gradient and pass the
 * value to the AmbientLight. SetupTouch uses the isCollapsed and isSelectorVisible flags to decide
 * whether the toggle icon or the knob receives raycasts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AmbientLightSelectionUI : MonoBehaviour
{
    public RectTransform mainGroup;
    public AmbientLight ambientLight;
    public Gradient knobColor;

    [Space(12f)]
    [Header("RectTransform References")]
    public RectTransform sliderGroup;
    public RectTransform sliderKnobTransform;

    [Space(12f)]
    [Header("Image References")]
    public Image sliderBackground;
    public Image sliderKnobWhite;
    public Image sliderKnob;
    public Image toggleAmbientLight;
    public Image sliderCollapsedIcon;

    /// <summary>
    /// Anchored X of the slider group in each state; verticalPosition is its fixed Y.
    /// </summary>
    private const float collapsedPosition  = 70f;
    private const float expandedPosition   = -224f;
    private const float verticalPosition   = -340f;

    /// <summary>
    /// Knob X limits; the 220-unit span between them maps to light values 0..1.
    /// </summary>
    private const float minKnobPosition    = -101f;
    private const float maxKnobPosition    = 119f;

    private const float timeToCollapse     = 3f;

    /// <summary>
    /// Pending auto-collapse; it is killed when a touch starts, so the slider stays open during a
    /// drag.
    /// </summary>
    private Tween countDownToCollapseTween = null;
    private readonly Color alphaColor      = new Color(1f, 1f, 1f, 0f);
    private bool isCollapsed               = true;
    private float touchWorldX              = 0f;
    private bool isSelectorVisible         = false;

    public void Show()
    {
        isSelectorVisible = true;
        SetupTouch();
        mainGroup.DOAnchorPosX(0f, 0.4f).SetDelay(0.1f);
    }

    public void Hide()
    {
        // Collapsing first means the next Show starts from the collapsed state.
        Collapse();

        isSelectorVisible = false;
        SetupTouch();
        mainGroup.DOAnchorPosX(350f, 0.5f);
    }

    public void Expand()
    {
        isCollapsed = false;
        SetupTouch();
        sliderGroup.DOAnchorPosX(expandedPosition, 0.4f).SetEase(Ease.OutQuint);
        sliderCollapsedIcon.DOFade(0f, 0.3f).SetEase(Ease.OutQuint);
        sliderBackground.DOFade(1f, 0.3f).SetDelay(0.1f);
        sliderKnobWhite.DOFade(1f, 0.3f).SetDelay(0.1f);
        sliderKnob.DOFade(1f, 0.3f).SetDelay(0.1f);

        // Restarts the countdown so that repeated Expand calls do not leave an older collapse
        // pending.
        if (countDownToCollapseTween != null)
        {
            countDownToCollapseTween.Kill();
        }

        GameManager.instance.soundKit.PlayClip(SceneSound.instance.OnDrag);
        countDownToCollapseTween = DOVirtual.DelayedCall(timeToCollapse, Collapse);
    }

    public void OnTouchStart(PointerEventData eventData)
    {
        if (countDownToCollapseTween != null)
        {
            countDownToCollapseTween.Kill();
        }
        
        float distance = eventData.pointerPressRaycast.worldPosition.z - Camera.main.transform.position.z;
        Vector3 screenPosition = new Vector3(eventData.position.x, eventData.position.y, distance);
        Vector3 worldPosition = Camera.main.ScreenToWorldPoint(screenPosition);

        touchWorldX = worldPosition.x;
    }

    public void OnTouch(PointerEventData eventData)
    {
        float distance = eventData.pointerPressRaycast.worldPosition.z - Camera.main.transform.position.z;
        Vector3 screenPosition = new Vector3(eventData.position.x, eventData.position.y, distance);
        Vector3 worldPosition = Camera.main.ScreenToWorldPoint(screenPosition);

        Vector3 localPosition = sliderKnobTransform.localPosition;
        // The pointer's per-event delta moves the knob, clamped to the limits; for example, a knob
        // at 115 dragged by +10 stops at 119.
        localPosition.x = localPosition.x + eventData.delta.x;
        localPosition.x = Mathf.Max(localPosition.x, minKnobPosition);
        localPosition.x = Mathf.Min(localPosition.x, maxKnobPosition);
        sliderKnobTransform.localPosition = localPosition;

        touchWorldX = worldPosition.x;

        UpdateLight();
    }

    public void OnTouchEnd(PointerEventData eventData)
    {
        UpdateLight();
        // The countdown restarts only when the finger lifts, since OnTouchStart killed the
        // previous one.
        countDownToCollapseTween = DOTween.Sequence().AppendInterval(timeToCollapse).AppendCallback(Collapse);
    }

    private void Collapse()
    {
        isCollapsed = true;
        
        sliderGroup.DOAnchorPosX(collapsedPosition, 0.4f);
        sliderBackground.DOFade(0f, 0.3f);
        sliderKnobWhite.DOFade(0f, 0.3f);
        sliderKnob.DOFade(0f, 0.3f);
        // Touch targets update only once the icon has faded back in, so the toggle cannot be
        // tapped mid-animation.
        sliderCollapsedIcon.DOFade(1f, 0.3f).SetDelay(0.1f).OnComplete(SetupTouch);
    }

    private void UpdateLight(bool isStart = false)
    {
        float knobX = sliderKnobTransform.anchoredPosition.x;
        // Normalises knob X to 0..1; for example, knobX 9 gives (9 + 101) / 220 = 0.5.
        float time = (knobX - minKnobPosition) / (maxKnobPosition - minKnobPosition);

        if (isStart)
            time = 0;

        sliderKnob.color = knobColor.Evaluate(time);
        ambientLight.UpdateLight(time);
    }

    private void SetupTouch()
    {
        // At most one of the two is tappable: the toggle only when collapsed, the knob only when
        // expanded, and neither while the panel is hidden.
        toggleAmbientLight.raycastTarget = isCollapsed && isSelectorVisible;
        sliderKnob.raycastTarget = !isCollapsed && isSelectorVisible;
    }

    private void Start()
    {
        sliderGroup.anchoredPosition = new Vector2(collapsedPosition, verticalPosition);
        sliderBackground.color = alphaColor;
        sliderKnobWhite.color = alphaColor;
        sliderKnob.color = alphaColor;
        isCollapsed = true;
        Vector3 position = sliderKnobTransform.localPosition;
        position.x = minKnobPosition;
        sliderKnobTransform.localPosition = position;
        // isStart forces the value to 0, matching the knob just placed at its minimum.
        UpdateLight(true);
        SetupTouch();
    }
}
