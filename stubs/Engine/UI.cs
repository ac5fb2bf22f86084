// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): the state of the
// widgets and their events, no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => listeners.Add(call);
        public void Invoke(T value) { foreach (var l in listeners.ToArray()) l(value); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    /// The host's pointer never rests on a UI element between frames, and nothing stays selected.
    public class EventSystem : MonoBehaviour
    {
        public GameObject currentSelectedGameObject => null;
        public bool IsPointerOverGameObject() => false;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public struct ColorBlock
    {
        public Color normalColor, disabledColor;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, disabledColor = new Color(0.8f, 0.8f, 0.8f, 0.5f) };
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && enabled) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            // Not clamped here; Unity's Slider keeps the value between minValue and maxValue.
            set { if (current != value) { current = value; onValueChanged.Invoke(value); } }
        }
    }

    // Its value and event work as a Slider's.
    public class Scrollbar : Slider
    {
        /// <summary>
        /// Ignored here; Unity snaps the value to this many steps.
        /// </summary>
        public int numberOfSteps;
    }

    public class Dropdown : Selectable
    {
        /// <summary>
        /// A plain field that fires no event, unlike Unity's Dropdown, which raises onValueChanged.
        /// </summary>
        public int value;
    }

    public class ScrollRect : MonoBehaviour
    {
        public Scrollbar horizontalScrollbar;
    }
}
