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

    public class ScrollRect : Behaviour
    {
        public Vector2 velocity;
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
