// The host's part of Unity, for the start and the tests (never called by src/): advances the loop and
// delivers pointer input the way Unity's input module does (a UI hit first, else a PhysicsRaycaster's).
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public static float frameDuration = 1f / 60f;

        static PointerEventData pointer;     // non-null between Press and Release
        static GameObject clickAtPress;

        public static void Reset()
        {
            pointer = null;
            clickAtPress = null;
            try { Engine.Reset(); }
            finally
            {
                Time.Reset();
                Screen.widthI = 1920;
                Screen.heightI = 1080;
                RenderSettings.Reset();
            }
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        // Steps frames until that much unscaled time has passed (at least one frame).
        public static void Run(float seconds)
        {
            int frames = (int)System.Math.Ceiling(seconds / frameDuration - 1e-4);
            Step(frames < 1 ? 1 : frames);
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.widthI = width;
            Screen.heightI = height;
        }

        // ---- pointer input ----

        // An active, enabled raycast-target Graphic whose rectangle (sizeDelta about its position on a
        // screen-space canvas, the canvas origin at the screen's centre) covers the point; else the nearest
        // hit over every enabled PhysicsRaycaster on an active object; none: nothing is hit.
        static RaycastResult Raycast(Vector2 screenPoint)
        {
            var best = new RaycastResult { screenPosition = screenPoint };
            foreach (var c in Engine.components.ToArray())
            {
                var graphic = c as Graphic;
                var rect = graphic == null ? null : graphic.transform as RectTransform;
                if (rect == null || graphic.destroyed || !graphic.isActiveAndEnabled || !graphic.raycastTarget) continue;
                Transform canvas = rect;
                while (canvas.parent is RectTransform) canvas = canvas.parent;
                Vector3 offset = rect.position - canvas.position;
                float dx = screenPoint.x - Screen.width * 0.5f - offset.x, dy = screenPoint.y - Screen.height * 0.5f - offset.y;
                // The UI hit test uses sizeDelta centred on the position and ignores pivot,
                // anchors, scale and rotation, while Unity's GraphicRaycaster tests the real
                // rectangle.
                if (Mathf.Abs(dx) >= rect.sizeDelta.x * 0.5f || Mathf.Abs(dy) >= rect.sizeDelta.y * 0.5f) continue;
                // The first covering Graphic in creation order wins, while Unity orders UI hits by
                // depth so the top-most one wins.
                best.gameObject = graphic.gameObject;
                return best;
            }
            float bestDistance = float.PositiveInfinity;
            foreach (var c in Engine.components.ToArray())
            {
                var raycaster = c as PhysicsRaycaster;
                if (raycaster == null || raycaster.destroyed || !raycaster.isActiveAndEnabled) continue;
                var cam = raycaster.GetComponent<Camera>();
                if (cam == null) cam = Camera.main;
                if (cam == null) continue;
                var hits = Physics.RaycastAll(cam.ScreenPointToRay(screenPoint));
                if (hits.Length > 0 && hits[0].distance < bestDistance)
                {
                    bestDistance = hits[0].distance;
                    best.gameObject = hits[0].collider.gameObject;
                    best.worldPosition = hits[0].point;
                    best.distance = hits[0].distance;
                }
            }
            return best;
        }

        public static void Press(Vector2 screenPoint)
        {
            if (pointer != null) Release();
            var hit = Raycast(screenPoint);
            pointer = new PointerEventData
            {
                position = screenPoint, pressPosition = screenPoint, delta = Vector2.zero,
                pointerPressRaycast = hit, pointerCurrentRaycast = hit,
            };
            clickAtPress = null;
            if (hit.gameObject == null) return;
            // Unlike Unity's input module, no pointerEnter, pointerExit, initializePotentialDrag,
            // pointerUp or drop events are ever sent here; only down, click and the begin, drag
            // and end drag events.
            var down = ExecuteEvents.GetEventHandler<IPointerDownHandler>(hit.gameObject);
            if (down != null) ExecuteEvents.Execute(down, pointer, ExecuteEvents.pointerDownHandler);
            clickAtPress = ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit.gameObject);
            pointer.pointerPress = down != null ? down : clickAtPress;
            pointer.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(hit.gameObject);
        }

        public static void Move(Vector2 screenPoint)
        {
            var ev = pointer;
            if (ev == null) return;
            ev.delta = screenPoint - ev.position;
            ev.position = screenPoint;
            ev.pointerCurrentRaycast = Raycast(screenPoint);
            // The drag threshold is fixed at 10 pixels, where Unity reads
            // EventSystem.pixelDragThreshold, whose default is also 10.
            if (ev.pointerDrag != null && !ev.dragging && (screenPoint - ev.pressPosition).sqrMagnitude >= 10f * 10f)
            {
                ExecuteEvents.Execute(ev.pointerDrag, ev, ExecuteEvents.beginDragHandler);
                ev.dragging = true;
            }
            // pointerDrag is re-read: a handler may have handed the drag to another object.
            if (ev.dragging && ev.pointerDrag != null) ExecuteEvents.Execute(ev.pointerDrag, ev, ExecuteEvents.dragHandler);
        }

        public static void Release()
        {
            var ev = pointer;
            if (ev == null) return;
            ev.pointerCurrentRaycast = Raycast(ev.position);
            try
            {
                if (!ev.dragging && clickAtPress != null)
                {
                    var under = ev.pointerCurrentRaycast.gameObject;
                    var clickNow = under != null ? ExecuteEvents.GetEventHandler<IPointerClickHandler>(under) : null;
                    if (clickNow == clickAtPress) ExecuteEvents.Execute(clickAtPress, ev, ExecuteEvents.pointerClickHandler);
                }
                if (ev.dragging && ev.pointerDrag != null) ExecuteEvents.Execute(ev.pointerDrag, ev, ExecuteEvents.endDragHandler);
            }
            finally
            {
                ev.dragging = false;
                ev.pointerDrag = null;
                ev.pointerPress = null;
                if (pointer == ev) { pointer = null; clickAtPress = null; }
            }
        }

        public static void Tap(Vector2 p)
        {
            Press(p);
            Release();
        }

        // Press, then `steps` Moves evenly to `to`, each followed by one frame, then Release.
        public static void Drag(Vector2 from, Vector2 to, int steps = 10)
        {
            Press(from);
            for (int i = 1; i <= steps; i++)
            {
                Move(Vector2.LerpUnclamped(from, to, (float)i / steps));
                Step();
            }
            Release();
        }
    }
}
