// Stand-in for Unity's UI components and its event system: only what the scripts and the
// example host call. Nothing is drawn; a tap is delivered by EventSystem.Tap.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public void SetNativeSize() { }
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(call => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public static class EventSystem
    {
        /// <summary>
        /// Taps the object: clicks its Button when the object is active in the hierarchy and the
        /// button is interactable. Returns null when clicked, else why nothing happened.
        /// </summary>
        public static string Tap(GameObject target)
        {
            var button = target.GetComponent<UI.Button>();
            if (!target.activeInHierarchy) return target.name + " is not active";
            if (button == null) return target.name + " has no button";
            if (!button.interactable) return target.name + " is locked";
            Engine.StartPending(); // the engine delivers taps from an Update, after pending Start calls
            button.onClick.Invoke();
            return null;
        }
    }
}
