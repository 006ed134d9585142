// Stand-in for DOTween's Tween, Tweener and Sequence: a timeline (delay, loops, callbacks) advanced once per
// engine frame by the hidden updater.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal const float Epsilon = 1e-5f; // float frame times add up to slightly less than round durations

        internal object target;
        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal AnimationCurve easeCurve;
        internal float overshoot = 1.70158f, period;
        internal bool unscaledTime;
        internal TweenCallback onStart, onUpdate, onStepComplete, onComplete, onKill;
        internal bool killed, paused;
        bool started;
        float delayElapsed, position;

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            TweenUpdater.Add(this);
        }

        // Captures the start values when the tween starts.
        internal abstract void Begin();
        // Shows the tween at `time` (0..duration) of loop `loop`.
        internal abstract void Render(int loop, float time);

        float Total { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            killed = true;
            TweenUpdater.Remove(this);
            if (complete)
            {
                if (!started) { started = true; Begin(); }
                RenderEnd();
                if (onComplete != null) onComplete();
            }
            if (onKill != null) onKill();
        }

        // Jumps to `to` seconds of the timeline (loops included, delay skipped); plays if andPlay, else pauses.
        public void Goto(float to, bool andPlay = false)
        {
            if (killed) return;
            if (!started && !Start()) return;
            position = Mathf.Clamp(to, 0, Total);
            if (duration <= 0 || position >= Total) RenderEnd();
            else RenderAt(position);
            paused = !andPlay;
        }

        // Drops the tween without any callback.
        internal void Drop()
        {
            killed = true;
            TweenUpdater.Remove(this);
        }

        internal void Update()
        {
            if (killed) return;
            if (target is Object obj && !obj) { Drop(); return; }
            if (paused) return;
            float dt = unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            if (!started)
            {
                delayElapsed += dt;
                if (delayElapsed < delay - Epsilon) return;
                dt = Mathf.Max(0, delayElapsed - delay);
                if (!Start()) return;
            }
            if (duration <= 0)
            {
                RenderEnd();
                if (Call(onUpdate) && Call(onStepComplete) && Call(onComplete)) Kill();
                return;
            }
            int loopsDone = LoopOf(position);
            position += dt;
            bool done = position >= Total - Epsilon;
            if (done) { position = Total; RenderEnd(); }
            else RenderAt(position);
            if (killed || !Call(onUpdate)) return;
            int nowDone = done ? loops : LoopOf(position);
            for (int i = loopsDone; i < nowDone; i++)
                if (!Call(onStepComplete)) return;
            if (done && Call(onComplete)) Kill();
        }

        bool Start()
        {
            started = true;
            Begin();
            return Call(onStart);
        }

        int LoopOf(float pos) { return (int)((pos + Epsilon) / duration); }

        void RenderAt(float pos)
        {
            int loop = LoopOf(pos);
            Render(loop, Mathf.Max(0, pos - loop * duration));
        }

        void RenderEnd()
        {
            if (duration <= 0) Render(0, 0);
            else Render(loops < 0 ? 0 : loops - 1, duration);
        }

        // Runs a callback; false when it killed the tween.
        bool Call(TweenCallback callback)
        {
            if (callback != null) callback();
            return !killed;
        }
    }

    // A tween that moves one value: begin captures the start, apply shows the eased fraction
    // (0 = start, 1 = end; overshoots below 0 and above 1 are applied unclamped).
    public class Tweener : Tween
    {
        internal System.Action begin;
        internal System.Action<float> apply;

        internal Tweener(object target, float duration, System.Action begin, System.Action<float> apply) : base(target, duration)
        {
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Begin() { if (begin != null) begin(); }

        internal override void Render(int loop, float time)
        {
            float t = duration > 0 ? time / duration : 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            float eased = easeCurve != null ? easeCurve.Evaluate(t)
                : Eases.Evaluate(ease, t, overshoot, period > 0 && duration > 0 ? period / duration : 0.3f);
            if (loopType == LoopType.Incremental) eased += loop;
            apply(eased);
        }
    }

    // Only intervals and callbacks are appended (nested tweens are not used by the game).
    public class Sequence : Tween
    {
        readonly List<float> times = new List<float>();
        readonly List<TweenCallback> callbacks = new List<TweenCallback>();
        int shownLoop, nextCallback; // callbacks before nextCallback have run in shownLoop

        internal Sequence() : base(null, 0) { }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            times.Add(duration);
            callbacks.Add(callback);
            return this;
        }

        internal override void Begin() { }

        internal override void Render(int loop, float time)
        {
            if (loop != shownLoop)
            {
                CallUpTo(duration);
                shownLoop = loop;
                nextCallback = 0;
            }
            CallUpTo(time);
        }

        // Runs, in order, the callbacks not run yet in this loop whose place is at or before `time`.
        void CallUpTo(float time)
        {
            while (!killed && nextCallback < callbacks.Count && times[nextCallback] <= time + Epsilon)
            {
                TweenCallback callback = callbacks[nextCallback++];
                if (callback != null) callback();
            }
        }
    }
}
