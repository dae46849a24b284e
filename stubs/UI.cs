// Stand-in for Unity UI (UnityEngine.UI), UnityEvents, the EventSystem and TextMeshPro: state
// only; the host's clicks reach buttons and toggles through StandIn.Player.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);

    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();

        /// <summary>A copy whose listeners on remapped objects call the copies.</summary>
        internal UnityEventBase Copy(Func<object, object> remap)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = calls.Select(d => ReferenceEquals(remap(d.Target), d.Target) ? d : Delegate.CreateDelegate(d.GetType(), remap(d.Target), d.Method)).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList())
            {
                call();
            }
        }
    }

    public class UnityEvent<T> : UnityEventBase
    {
        public void AddListener(UnityAction<T> call) => calls.Add(call);

        public void Invoke(T arg)
        {
            foreach (UnityAction<T> call in calls.ToList())
            {
                call(arg);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        bool on = true;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        /// <summary>A change fires onValueChanged.</summary>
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
    }

    /// <summary>The value is kept between 0 and maxValue.</summary>
    public class Slider : Selectable
    {
        float max = 1, current;

        public float maxValue { get => max; set { max = value; this.value = current; } }
        /// <summary>
        /// The lower bound is fixed at 0 and a change fires no event; Unity's Slider has a settable
        /// minValue and an onValueChanged event.
        /// </summary>
        public float value { get => current; set => current = Math.Clamp(value, 0, max); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; internal set; }

        public EventSystem()
        {
            current = this;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}
