// A stand-in for the Unity engine: the UI components that the game reads and writes. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Scrollbar : Behaviour
    {
        float m_value;

        public float value
        {
            get { return m_value; }
            set { m_value = value < 0 ? 0 : value > 1 ? 1 : value; }
        }
    }

    // Dragging moves the horizontal scrollbar by the distance dragged over the content's width past the view.
    public class ScrollRect : Behaviour, EventSystems.IBeginDragHandler, EventSystems.IDragHandler
    {
        public Vector2 velocity;
        public RectTransform content;
        public Scrollbar horizontalScrollbar;
        Vector2 m_last;

        public void OnBeginDrag(EventSystems.PointerEventData eventData) { m_last = eventData.position; }

        public void OnDrag(EventSystems.PointerEventData eventData)
        {
            float dx = eventData.position.x - m_last.x;
            m_last = eventData.position;
            if (content.sizeDelta.x > 0) horizontalScrollbar.value -= dx / content.sizeDelta.x;
        }
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // For a screen-space overlay (no camera) the world point is the screen point.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, 0);
            return true;
        }
    }
}
