// Stand-in for Unity's UI package (UnityEngine.UI), which doesn't run here: Image, Button, Text
// and Slider as the scripts use them; nothing is drawn. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        float fill = 1;
        public Sprite overrideSprite;
        public bool raycastTarget = true;
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0, 1); } }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue = 0, maxValue = 1;
        public float value { get { return current; } set { current = Math.Clamp(value, minValue, maxValue); } }
    }
}
