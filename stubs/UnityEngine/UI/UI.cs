// Stand-ins for UnityEngine.UI's Graphic, Image, Text and Button: they hold values only (no drawing).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
        public UnityEvent onClick { get; set; } = new UnityEvent();
    }
}
