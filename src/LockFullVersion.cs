/*
 * Shows and hides a lock overlay using DOTween. Showing hides the menu button and the character
 * dock, pops the lock and the circle from zero to 1.1 scale, and fades the background to half
 * alpha. When the circle tween completes, an endless yoyo pulse starts. Hiding restores the menu
 * and dock, shrinks both images to zero and fades the background out. When the fade ends, all
 * tweens are killed, the scales are zeroed and the GameObject is deactivated. Each entry point
 * kills running tweens first, so overlapping show and hide calls never drive the same transforms
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenraNia;
using DG.Tweening;

public class LockFullVersion : MonoBehaviour
{

    public Image Background;
    public RectTransform lockTransform;
    public RectTransform circleTransform;
    private Tweener lockTweener;
    private Tweener circleTweener;
    private Tweener fadeTweener;

	public void ShowLockFullVersion ()
    {
        GameUIManager.instance.MenuButton.SetActive(false);
        GameUIManager.instance.characterSelectionDock.HideDockAnimated();
        if (lockTweener != null)
        {
            lockTweener.Kill();
        }
        if (circleTweener != null)
        {
            circleTweener.Kill();
        }
        if (fadeTweener != null)
        {
            fadeTweener.Kill();
        }
        lockTransform.localScale = Vector3.zero;
        circleTransform.localScale = Vector3.zero;
        lockTweener = lockTransform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.3f).SetEase(Ease.OutSine);
        circleTweener = circleTransform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.3f).SetEase(Ease.OutSine).OnComplete(StartAnimLock);
        fadeTweener = Background.DOFade(0.5f, 0.3f).SetEase(Ease.OutQuint);
    }

    public void HideLockFullVersion()
    {
        GameUIManager.instance.MenuButton.SetActive(true);
        GameUIManager.instance.characterSelectionDock.ShowDockAnimated();
        if (lockTweener != null)
        {
            lockTweener.Kill();
        }
        if (circleTweener != null)
        {
            circleTweener.Kill();
        }
        if (fadeTweener != null)
        {
            fadeTweener.Kill();
        }
        lockTweener = lockTransform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.OutExpo);
        circleTweener = circleTransform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.OutExpo);
        // Only the fade carries the completion callback. All three tweens last 0.2 s, so the
        // overlay has shrunk by the time the object is deactivated.
        fadeTweener = Background.DOFade(0, 0.2f).SetEase(Ease.OutQuint).OnComplete(DisableGameObjectAndResumePlaying);
    }

    void ResetTweener()
    {
        if (lockTweener != null)
        {
            lockTweener.Kill();
        }
        if (circleTweener != null)
        {
            circleTweener.Kill();
        }
        if (fadeTweener != null)
        {
            fadeTweener.Kill();
        }
        lockTransform.localScale = Vector3.zero;
        circleTransform.localScale = Vector3.zero;
    }
    void StartAnimLock()
    {
        if (lockTweener != null)
        {
            lockTweener.Kill();
        }
        if (circleTweener != null)
        {
            circleTweener.Kill();
        }
        // Both images pulse forever from the popped scale. The circle starts 0.2 s later, so the
        // two pulse out of step.
        lockTweener = lockTransform.DOScale(Vector2.one, 0.6f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
        circleTweener = circleTransform.DOScale(Vector2.one, 0.6f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(0.2f);
    }

    void DisableGameObjectAndResumePlaying()
    {
        // Killing the tweens and zeroing the scales here means the next ShowLockFullVersion starts
        // from zero scale.
        ResetTweener();
        gameObject.SetActive(false);
    }
}
