// Stand-in for Unity's UI: Image and Button, whose click runs the listeners it had when it fired.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour { public Sprite sprite; }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ClickEvent onClick = new();
        public void Click() { if (interactable) onClick.Invoke(); }
    }

    public class ClickEvent
    {
        List<Action> listeners = new();
        public void AddListener(Action listener) => listeners.Add(listener);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}
