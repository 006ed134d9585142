// Stand-in for DOTween's static DOTween and DOVirtual classes and its hidden updater: every live tween is
// advanced once per engine frame by a MonoBehaviour on a GameObject named "[DOTween]".
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }

        // The start value is read from the getter when the tween starts.
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(null, duration, () => from = getter(), e => setter(Mathf.LerpUnclamped(from, endValue, e)));
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> found = TweenUpdater.WithTarget(targetOrId);
            foreach (Tween t in found) t.Kill(complete);
            return found.Count;
        }

        public static int Play(object targetOrId) { return SetPaused(targetOrId, false); }

        public static int Pause(object targetOrId) { return SetPaused(targetOrId, true); }

        static int SetPaused(object target, bool paused)
        {
            int count = 0;
            foreach (Tween t in TweenUpdater.WithTarget(target))
                if (t.paused != paused) { t.paused = paused; count++; }
            return count;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = new Sequence();
            s.delay = delay;
            s.unscaledTime = ignoreTimeScale;
            s.onComplete = callback;
            return s;
        }
    }

    sealed class TweenUpdater : MonoBehaviour
    {
        static readonly List<Tween> live = new List<Tween>();
        static TweenUpdater instance;

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                DropAll(); // left by an updater that died without OnDestroy (created during Host.Reset)
                instance = new GameObject("[DOTween]").AddComponent<TweenUpdater>();
            }
            live.Add(tween);
        }

        internal static void Remove(Tween tween) { live.Remove(tween); }

        internal static List<Tween> WithTarget(object target)
        {
            return live.FindAll(t => t.target != null && ReferenceEquals(t.target, target));
        }

        // A snapshot: tweens created meanwhile start on the next frame; killed ones skip themselves.
        void Update()
        {
            foreach (Tween t in live.ToArray()) t.Update();
        }

        void OnDestroy() { DropAll(); }

        static void DropAll()
        {
            foreach (Tween t in live.ToArray()) t.Drop();
        }
    }
}
