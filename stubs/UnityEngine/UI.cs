// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): state only, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent
    {
        // Listeners added from code are not copied with the object, as in Unity.
        [NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text = "";
    }

    public sealed class Image : Behaviour
    {
        public Sprite sprite;
    }

    public sealed class Slider : Behaviour
    {
        public float value;
    }

    public sealed class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}
