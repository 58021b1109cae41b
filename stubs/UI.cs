// Stand-in for the Unity engine's UI and events (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): texts, images, buttons, toggles, sliders and the level input, as far
// as the game scripts and the example use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>
    /// Imitates Unity's events and UI components only as far as listeners can be wired, copied and
    /// raised, and values set.
    /// </summary>
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        private List<(Delegate call, object[] arguments)> listeners = new List<(Delegate, object[])>();

        /// <summary>A listener as the inspector wires it: a method of a component, with fixed arguments if given.</summary>
        public void AddPersistentListener(Delegate call, params object[] arguments) => listeners.Add((call, arguments));

        protected void InvokeAll(object[] eventArguments)
        {
            foreach ((Delegate call, object[] arguments) in listeners.ToList())
            {
                int count = call.Method.GetParameters().Length;
                try
                {
                    call.DynamicInvoke(arguments.Length > 0 ? arguments : eventArguments.Take(count).ToArray());
                }
                catch (TargetInvocationException ex)
                {
                    Debug.Log("[Exception] " + ex.InnerException);
                }
            }
        }

        /// <summary>A copy whose listeners on copied objects call the copies.</summary>
        internal UnityEventBase Copy(Func<object, object> remap)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = new List<(Delegate, object[])>();
            foreach ((Delegate call, object[] arguments) in listeners)
            {
                object target = remap(call.Target);
                copy.listeners.Add((target == call.Target ? call : Delegate.CreateDelegate(call.GetType(), target, call.Method), arguments));
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddPersistentListener(call);

        public void Invoke() => InvokeAll(new object[0]);
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddPersistentListener(call);

        public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 });
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        internal virtual void Press()
        {
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();

        internal override void Press() => onClick.Invoke();
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private bool on;

        public bool isOn
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Flips the toggle with no active or interactable check, which Unity's Toggle makes before
        /// acting on a click.
        /// </summary>
        internal override void Press() => isOn = !isOn;
    }

    public class Slider : Selectable
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        private float current;

        /// <summary>Kept within 0..1; a change raises onValueChanged, set by the player or by a script.</summary>
        public float value
        {
            get => current;
            set
            {
                // Clamps to a fixed 0..1, unlike Unity's Slider, which clamps to its own minValue
                // and maxValue.
                float clamped = Math.Clamp(value, 0, 1);
                if (current != clamped)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    /// <summary>Typed text shows in its text component and raises onValueChanged.</summary>
    public class InputField : Selectable
    {
        public Text textComponent;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get => textComponent.text;
            set
            {
                textComponent.text = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        /// <summary>
        /// Always holds an instance here, unlike Unity, where current stays null until an
        /// EventSystem is enabled in the scene.
        /// </summary>
        public static EventSystem current { get; internal set; } = new EventSystem();

        public GameObject currentSelectedGameObject { get; internal set; }
    }
}
