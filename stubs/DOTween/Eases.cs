// Stand-in for DOTween's ease functions: the standard formulas, f(0) = 0 and f(1) = 1 for every ease.
using System;

namespace DG.Tweening
{
    static class Eases
    {
        const float HalfPi = MathF.PI / 2, TwoPi = MathF.PI * 2;

        // t in [0, 1]; overshoot is Back's overshoot or Elastic's amplitude; period is a fraction of the duration.
        internal static float Evaluate(Ease ease, float t, float overshoot, float period)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - MathF.Cos(t * HalfPi);
                case Ease.OutSine: return MathF.Sin(t * HalfPi);
                case Ease.InOutSine: return (1 - MathF.Cos(t * MathF.PI)) / 2;
                case Ease.InQuad: return In(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return t <= 0 ? 0 : MathF.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    return t < 0.5f ? MathF.Pow(2, 20 * t - 10) / 2 : (2 - MathF.Pow(2, 10 - 20 * t)) / 2;
                case Ease.InCirc: return 1 - MathF.Sqrt(1 - t * t);
                case Ease.OutCirc: return MathF.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc:
                    return t < 0.5f ? (1 - MathF.Sqrt(1 - 4 * t * t)) / 2 : (MathF.Sqrt(1 - (2 - 2 * t) * (2 - 2 * t)) + 1) / 2;
                case Ease.InElastic: return 1 - Elastic(1 - t, overshoot, period);
                case Ease.OutElastic: return Elastic(t, overshoot, period);
                case Ease.InOutElastic:
                    return t < 0.5f ? (1 - Elastic(1 - 2 * t, overshoot, period)) / 2 : (1 + Elastic(2 * t - 1, overshoot, period)) / 2;
                case Ease.InBack: return t * t * ((overshoot + 1) * t - overshoot);
                case Ease.OutBack: return 1 + (t - 1) * (t - 1) * ((overshoot + 1) * (t - 1) + overshoot);
                case Ease.InOutBack:
                    float s = overshoot * 1.525f, u = 2 * t;
                    return t < 0.5f ? u * u * ((s + 1) * u - s) / 2 : ((u - 2) * (u - 2) * ((s + 1) * (u - 2) + s) + 2) / 2;
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
                default: return Out(t, 2); // Unset and OutQuad
            }
        }

        static float In(float t, int n) { return MathF.Pow(t, n); }
        static float Out(float t, int n) { return 1 - MathF.Pow(1 - t, n); }
        static float InOut(float t, int n)
        {
            return t < 0.5f ? MathF.Pow(2, n - 1) * MathF.Pow(t, n) : 1 - MathF.Pow(2 - 2 * t, n) / 2;
        }

        // Out-elastic: a decaying sine settling on 1; an amplitude below 1 counts as 1.
        static float Elastic(float t, float amplitude, float period)
        {
            if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
            float a = MathF.Max(amplitude, 1);
            float phase = period / TwoPi * MathF.Asin(1 / a);
            return a * MathF.Pow(2, -10 * t) * MathF.Sin((t - phase) * TwoPi / period) + 1;
        }

        static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
