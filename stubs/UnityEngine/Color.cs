// Stand-in for UnityEngine's Color and Gradient (linear between keys, clamped).
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Color : IEquatable<Color>
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color green { get { return new Color(0f, 1f, 0f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f); } }
        public static Color cyan { get { return new Color(0f, 1f, 1f); } }
        public static Color magenta { get { return new Color(1f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f); } }
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

        public static Color Lerp(Color x, Color y, float t) { return LerpUnclamped(x, y, Mathf.Clamp01(t)); }
        public static Color LerpUnclamped(Color x, Color y, float t)
        {
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }

        public static bool operator ==(Color x, Color y)
        {
            float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
            return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
        }
        public static bool operator !=(Color x, Color y) { return !(x == y); }

        public bool Equals(Color o) { return r == o.r && g == o.g && b == o.b && a == o.a; }
        public override bool Equals(object o) { return o is Color c && Equals(c); }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    public class Gradient
    {
        /// <summary>
        /// A new Gradient has no keys here, so colorKeys and alphaKeys read back empty. Unity
        /// starts with opaque white keys at times 0 and 1, which evaluate to the same colour.
        /// </summary>
        GradientColorKey[] colors = new GradientColorKey[0];
        GradientAlphaKey[] alphas = new GradientAlphaKey[0];

        public GradientColorKey[] colorKeys
        {
            get { return (GradientColorKey[])colors.Clone(); }
            set { colors = (value ?? new GradientColorKey[0]).OrderBy(k => k.time).ToArray(); }
        }

        public GradientAlphaKey[] alphaKeys
        {
            get { return (GradientAlphaKey[])alphas.Clone(); }
            set { alphas = (value ?? new GradientAlphaKey[0]).OrderBy(k => k.time).ToArray(); }
        }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        // No keys: white (alpha 1).
        public Color Evaluate(float time)
        {
            Color c = Color.white;
            if (colors.Length > 0)
            {
                int i = Segment(colors.Length, k => colors[k].time, time, out float f);
                c = Color.LerpUnclamped(colors[i].color, colors[Math.Min(i + 1, colors.Length - 1)].color, f);
            }
            c.a = 1f;
            if (alphas.Length > 0)
            {
                int i = Segment(alphas.Length, k => alphas[k].time, time, out float f);
                float a0 = alphas[i].alpha, a1 = alphas[Math.Min(i + 1, alphas.Length - 1)].alpha;
                c.a = a0 + (a1 - a0) * f;
            }
            return c;
        }

        // Index of the key segment holding t, and the fraction within it (clamped at both ends).
        internal static int Segment(int count, Func<int, float> timeOf, float t, out float fraction)
        {
            fraction = 0f;
            if (t <= timeOf(0)) return 0;
            if (t >= timeOf(count - 1)) return count - 1;
            int i = 0;
            while (i < count - 2 && t >= timeOf(i + 1)) i++;
            float t0 = timeOf(i), t1 = timeOf(i + 1);
            fraction = t1 > t0 ? (t - t0) / (t1 - t0) : 0f;
            return i;
        }
    }
}
