// Stand-in for the Unity engine: UI parts and their events. Setting isOn, value or text to a new
// value fires onValueChanged; the host fires a Button's onClick. No Unity code.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                try { call(); } catch (Exception e) { Console.WriteLine(e); }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
                try { call(arg0); } catch (Exception e) { Console.WriteLine(e); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; public Color color = Color.black; }
    public class Image : Component { public Color color = Color.white; }
    /// <summary>
    /// Unity's Button ignores clicks while interactable is false; here nothing in the class reads
    /// interactable, and onClick runs whenever it is invoked.
    /// </summary>
    public class Button : Component { public bool interactable = true; public UnityEvent onClick = new UnityEvent(); }

    public class Toggle : Component
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
    }

    public class Slider : Component
    {
        float current;
        public float minValue, maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float value
        {
            get => current;
            set { float v = Math.Clamp(value, minValue, maxValue); if (v == current) return; current = v; onValueChanged.Invoke(v); }
        }
    }

    public class InputField : Component
    {
        string current = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public string text { get => current; set { if (current == value) return; current = value ?? ""; onValueChanged.Invoke(current); } }
    }
}

namespace UnityEngine.U2D
{
    /// <summary>Present so that "using UnityEngine.U2D;" compiles; the scripts use nothing in it.</summary>
    public class SpriteAtlas : Object { }
}
