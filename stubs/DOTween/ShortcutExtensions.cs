// Stand-in for DOTween's shortcut extensions (DO* methods) on the engine types the game tweens.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.localScale,
                e => target.localScale = Vector3.LerpUnclamped(from, endValue, e));
        }

        // Each axis tween writes only its axis, so X, Y and Z tweens on one transform run together.
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return MoveAxis(target, 0, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return MoveAxis(target, 1, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return MoveAxis(target, 2, endValue, duration, snapping);
        }

        static Tweener MoveAxis(Transform target, int axis, float endValue, float duration, bool snapping)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = Get(target.localPosition, axis), e =>
            {
                target.localPosition = With(target.localPosition, axis, Snap(Mathf.LerpUnclamped(from, endValue, e), snapping));
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.localPosition,
                e => target.localPosition = Snap(Vector3.LerpUnclamped(from, endValue, e), snapping));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.position,
                e => target.position = Snap(Vector3.LerpUnclamped(from, endValue, e), snapping));
        }

        // Straight to the end plus numJumps arcs of height jumpPower on y (world position).
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.position,
                e => target.position = Snap(JumpAt(from, endValue, jumpPower, numJumps, e), snapping));
        }

        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.localPosition,
                e => target.localPosition = Snap(JumpAt(from, endValue, jumpPower, numJumps, e), snapping));
        }

        static Vector3 JumpAt(Vector3 from, Vector3 to, float power, int jumps, float e)
        {
            float s = e * Mathf.Max(jumps, 1);
            float arc = s - Mathf.Floor(s); // 0..1 within the current jump
            Vector3 p = Vector3.LerpUnclamped(from, to, e);
            p.y += power * 4 * arc * (1 - arc);
            return p;
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion from = Quaternion.identity;
            return new Tweener(target, duration, () => from = target.localRotation,
                e => target.localRotation = RotationAt(from, endValue, mode, e));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion from = Quaternion.identity;
            return new Tweener(target, duration, () => from = target.rotation,
                e => target.rotation = RotationAt(from, endValue, mode, e));
        }

        static Quaternion RotationAt(Quaternion from, Vector3 end, RotateMode mode, float e)
        {
            Vector3 start = from.eulerAngles;
            switch (mode)
            {
                case RotateMode.LocalAxisAdd: return from * Quaternion.Euler(end * e);
                case RotateMode.WorldAxisAdd: return Quaternion.Euler(end * e) * from;
                case RotateMode.FastBeyond360: return Quaternion.Euler(Vector3.LerpUnclamped(start, end, e));
                default: // Fast: the short way round on each axis
                    Vector3 delta = new Vector3(ShortAngle(end.x - start.x), ShortAngle(end.y - start.y), ShortAngle(end.z - start.z));
                    return Quaternion.Euler(start + delta * e);
            }
        }

        static float ShortAngle(float degrees) { return Mathf.Repeat(degrees + 180, 360) - 180; }

        // Adds the rotation by the eased fraction gained since the last update, so several can run at once.
        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            float last = 0;
            return new Tweener(target, duration, () => last = 0, e =>
            {
                target.localRotation = target.localRotation * Quaternion.Euler(byValue * (e - last));
                last = e;
            });
        }

        /// <summary>
        /// pathMode, resolution and gizmoColor are ignored in this stub. In DOTween, pathMode sets
        /// how look-at orientation is worked out, resolution sets how finely curved paths are
        /// sampled, and gizmoColor tints the editor gizmo.
        /// </summary>
        public static PathTween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return new PathTween(target, path, duration, pathType);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.anchoredPosition.x, e =>
            {
                Vector2 p = target.anchoredPosition;
                p.x = Snap(Mathf.LerpUnclamped(from, endValue, e), snapping);
                target.anchoredPosition = p;
            });
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return FadeAlpha(target, endValue, duration, () => target.color, c => target.color = c);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color from = Color.white;
            return new Tweener(target, duration, () => from = target.color,
                e => target.color = Color.LerpUnclamped(from, endValue, e));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return FadeAlpha(target, endValue, duration, () => target.color, c => target.color = c);
        }

        static Tweener FadeAlpha(Component target, float endValue, float duration, System.Func<Color> getColor, System.Action<Color> setColor)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = getColor().a, e =>
            {
                Color c = getColor();
                c.a = Mathf.LerpUnclamped(from, endValue, e);
                setColor(c);
            });
        }

        /// <summary>
        /// endValue is applied as given here, while DOTween's audio fade first clamps it to the 0
        /// to 1 volume range.
        /// </summary>
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.volume,
                e => target.volume = Mathf.LerpUnclamped(from, endValue, e));
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        static Vector3 With(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
            return v;
        }

        static float Snap(float v, bool snapping) { return snapping ? Mathf.Round(v) : v; }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }
    }
}
