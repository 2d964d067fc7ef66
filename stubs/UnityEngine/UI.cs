// Stand-in for Unity 5's UnityEngine.UI (Graphic, Text, Image, Selectable, Slider, Button) and
// UnityEngine.Events (UnityAction, UnityEvent): plain fields, no drawing. A Slider keeps its value
// inside [minValue, maxValue] and raises onValueChanged only when the value changes. Not Unity's
// code.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        internal void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        string content = string.Empty;
        /// <summary>Null is kept as an empty string, as Unity's Text does.</summary>
        public string text { get { return content; } set { content = value ?? string.Empty; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public class SliderEvent : Events.UnityEvent<float> { }

        float min, max = 1, current;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get { return min; } set { min = value; Set(current); } }
        public float maxValue { get { return max; } set { max = value; Set(current); } }
        public float value { get { return current; } set { Set(value); } }

        void Set(float input)
        {
            float clamped = input < min ? min : input > max ? max : input;
            if (clamped == current) return;
            current = clamped;
            onValueChanged.Invoke(current);
        }
    }
}
