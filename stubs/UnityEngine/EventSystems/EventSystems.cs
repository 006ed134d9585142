// Stand-ins for UnityEngine.EventSystems: pointer event data, the handler interfaces, ExecuteEvents and the
// raycaster components. Host delivers the input through these.
namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public Vector3 worldPosition;
        public float distance;
        public Vector2 screenPosition;
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject pointerPress { get; set; }
        public bool dragging { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag((PointerEventData)d);
        public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag((PointerEventData)d);

        static bool Accepts<T>(Component c)
        {
            // Only a Behaviour's enabled flag is checked, while Unity requires isActiveAndEnabled
            // and skips targets that are inactive in the hierarchy, so inactive objects still get
            // events in this stub.
            if (!(c is T) || c.destroyed) return false;
            var b = c as Behaviour;
            return b == null || b.enabled;
        }

        // Every component of target itself that is T (and, if a Behaviour, enabled). True if any.
        public static bool Execute<T>(GameObject target, BaseEventData data, EventFunction<T> functor)
        {
            if (target == null) return false;
            bool any = false;
            foreach (var c in target.components.ToArray())
            {
                if (!Accepts<T>(c)) continue;
                // A handler that throws ends the loop and the exception reaches the caller,
                // whereas Unity logs the exception and goes on to the next handler.
                functor((T)(object)c, data);
                any = true;
            }
            return any;
        }

        // The first GameObject from root upwards having an accepting T component.
        public static GameObject GetEventHandler<T>(GameObject root)
        {
            for (var t = root == null ? null : root.transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.components)
                    if (Accepts<T>(c)) return t.gameObject;
            return null;
        }
    }

    public class PhysicsRaycaster : MonoBehaviour { }

    // Separate from PhysicsRaycaster here (2D colliders don't exist); only its enabled flag is used.
    public class Physics2DRaycaster : MonoBehaviour { }
}
