// Stand-in for DOTween's TweenSettingsExtensions: chained settings and callbacks, each returning the tween
// with its own static type.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        // A later call replaces the earlier delay.
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            t.easeCurve = null;
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.easeCurve = curve; return t; }

        // overshootOrAmplitude: Back's overshoot or Elastic's amplitude; period: Elastic's period in seconds.
        public static T SetEase<T>(this T t, Ease ease, float overshootOrAmplitude, float period) where T : Tween
        {
            t.SetEase(ease);
            t.overshoot = overshootOrAmplitude;
            t.period = period;
            return t;
        }

        // -1 loops forever; 0 counts as 1.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }
}
