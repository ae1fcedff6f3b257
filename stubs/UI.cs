// Stand-in for the Unity engine: UnityEngine.UI's texts, buttons and toggles, and their events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<Action> calls = new List<Action>();
        public void AddListener(Action call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T>
    {
        List<Action<T>> calls = new List<Action<T>>();
        public void AddListener(Action<T> call) => calls.Add(call);
        public void Invoke(T value) { foreach (var call in calls.ToArray()) call(value); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = Color.white;

        // No tween: the colour takes the target at once.
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => color = targetColor;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Component
    {
        bool on;
        internal ToggleGroup group;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        // Turning a toggle of a group on turns the group's others off.
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (on && group != null)
                    foreach (var other in group.toggles)
                        if (other != this) other.isOn = false;
                onValueChanged.Invoke(on);
            }
        }
    }

    public class ToggleGroup : Component
    {
        internal List<Toggle> toggles = new List<Toggle>();

        public void RegisterToggle(Toggle toggle)
        {
            toggles.Add(toggle);
            toggle.group = this;
        }
    }
}
