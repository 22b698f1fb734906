// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): text, buttons and toggles
// with Unity's toggle group rule, and only the members that the scripts and the start call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events {

public class UnityEvent {
    readonly List<Action> listeners = new();
    public void AddListener(Action call) => listeners.Add(call);
    public void Invoke() {
        foreach (var call in listeners.ToList()) Engine.Run(call.Method.Name, call);
    }
}

public class UnityEvent<T0> {
    readonly List<Action<T0>> listeners = new();
    public void AddListener(Action<T0> call) => listeners.Add(call);
    public void Invoke(T0 arg) {
        foreach (var call in listeners.ToList()) Engine.Run(call.Method.Name, () => call(arg));
    }
}
}

namespace UnityEngine.UI {
using UnityEngine.Events;

public class Text : Behaviour {
    public string text;
    public override string ToString() => text ?? "";
}

public class Button : Behaviour {
    public UnityEvent onClick = new();
}

public class ToggleGroup : Component {
    internal readonly List<Toggle> toggles = new();
}

public class Toggle : Behaviour {
    public UnityEvent<bool> onValueChanged = new();
    ToggleGroup toggleGroup;
    bool on;

    public ToggleGroup group {
        get => toggleGroup;
        set {
            toggleGroup?.toggles.Remove(this);
            toggleGroup = value;
            value?.toggles.Add(this);
        }
    }

    /// <summary>Turning one on turns the rest of its group off; turning off the only one on is refused.</summary>
    public bool isOn {
        get => on;
        set {
            var others = group == null ? new List<Toggle>() : group.toggles.Where(t => t != this && t.on).ToList();
            if (on == value || !value && group != null && others.Count == 0) return;
            on = value;
            if (on) {
                foreach (var other in others) {
                    other.on = false;
                    other.onValueChanged.Invoke(false);
                }
            }
            onValueChanged.Invoke(on);
        }
    }

    public override string ToString() => on ? "on" : "off";
}
}
