// Stand-in for the Unity engine's UI, events and scene modules (UnityEngine.UI, .EventSystems,
// .Events, .SceneManagement, .SocialPlatforms): plain state, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void RemoveListener(UnityAction call) => _listeners.Remove(call);

        public void Invoke()
        {
            foreach (var call in _listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color pressedColor { get; set; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
        /// <summary>
        /// Only normal and pressed colors exist here; Unity's ColorBlock also holds highlighted,
        /// selected and disabled colors, a multiplier and a fade time.
        /// </summary>
        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white, pressedColor = new Color(0.78f, 0.78f, 0.78f) };
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// Any float is stored and no event fires; Unity's Slider clamps value to its minimum and
        /// maximum and raises onValueChanged.
        /// </summary>
        public float value { get; set; }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads at the end of the frame, as the engine does.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine._pendingScene = sceneName;
    }
}

namespace UnityEngine.SocialPlatforms
{
    // The scripts import this namespace and call nothing from it.
    internal static class Imported
    {
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    // The scripts import this namespace and call nothing from it.
    internal static class Imported
    {
    }
}
