// Stand-in for the Unity engine's UI and immediate-mode GUI, so the game's scripts run on .NET
// here. Not the engine's code: nothing is drawn; the components keep what the scripts set, and
// the host clicks GUI buttons by label and sets GUI sliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUIText : Behaviour
    {
        public string text = "";
    }

    public static class GUI
    {
        static readonly List<string> clicks = new List<string>();
        static float? slider;
        static bool clicked;

        /// <summary>Host: the GUI button with this label is clicked in the next OnGUI pass.</summary>
        public static void Click(string label) { clicks.Add(label); }

        /// <summary>Host: the next GUI slider is dragged to this value.</summary>
        public static void SetSlider(float value) { slider = value; }

        public static bool Button(Rect position, string text)
        {
            if (clicked || !clicks.Contains(text)) return false;
            clicks.Remove(text);
            clicked = true;
            return true;
        }

        public static void Label(Rect position, string text) { }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (!slider.HasValue) return value;
            value = Mathf.Clamp(slider.Value, leftValue, rightValue);
            slider = null;
            return value;
        }

        internal static void BeginPass() { clicked = false; }

        internal static void Reset()
        {
            clicks.Clear();
            slider = null;
            clicked = false;
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public sealed class Button : Behaviour { }

    public sealed class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public sealed class Slider : Behaviour
    {
        public float value;
    }
}
