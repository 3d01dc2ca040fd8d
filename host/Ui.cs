// The host's small helpers for building scenes: objects, texts, buttons named after their handler,
// and blank placeholders for the art that is not here.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GameHost
{
    public static class Ui
    {
        public static GameObject Obj(string name, Transform parent, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }
        public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }
        public static Text Text(string name, Transform parent, string text = "")
        {
            Text t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }
        /// <summary>A button named after the handler its onClick calls.</summary>
        public static Button Button(Transform parent, UnityAction handler)
        {
            Button b = Add<Button>(handler.Method.Name, parent);
            b.onClick.AddListener(handler);
            return b;
        }
        /// <summary>A toggle named after the handler its onValueChanged calls, with a label, built on or off.</summary>
        public static Toggle Toggle(Transform parent, UnityAction handler, ToggleGroup group, string label, bool isOn = false)
        {
            Toggle t = Add<Toggle>(handler.Method.Name, parent);
            Text(handler.Method.Name + "Label", t.transform, label);
            t.isOn = isOn;
            t.group = group;
            t.onValueChanged.AddListener(on => handler());
            return t;
        }
        public static Image Image(string name, Transform parent, Sprite sprite = null)
        {
            Image i = Add<Image>(name, parent);
            i.sprite = sprite;
            return i;
        }
        public static Slider Slider(string name, Transform parent, float max)
        {
            Slider s = Add<Slider>(name, parent);
            s.maxValue = max;
            return s;
        }
        /// <summary>Blank art, named as the field it fills.</summary>
        public static Sprite Sprite(string name) { return new Sprite { name = name }; }
        public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
        public static AudioClip[] Clips(string name, int n)
        {
            AudioClip[] c = new AudioClip[n];
            for (int i = 0; i < n; i++) c[i] = Clip(name + i);
            return c;
        }
    }
}
