// Stand-in for the Unity engine (UnityEngine): GUIElement, GUITexture, GUIText and the immediate-mode GUI of
// OnGUI. Nothing is drawn; the host lists the elements (Host.FindAll<GUITexture>()) and reads GUI.Labels.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIElement : Behaviour { }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class GUIText : GUIElement
    {
        public string text = string.Empty;
    }

    public static class GUI
    {
        // Host side: the texts GUI.Label was given during the latest frame's OnGUI.
        public static readonly List<string> Labels = new List<string>();
        static int labelsFrame = -1;

        // GUI coordinates: origin at the top-left of the screen.
        static bool MouseIn(Rect position)
        {
            Vector3 mouse = Input.mousePosition;
            return position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
        }

        static bool ClickedIn(Rect position) { return Input.GetMouseButtonUp(0) && MouseIn(position); }

        public static bool Button(Rect position, string text) { return ClickedIn(position); }

        public static bool Toggle(Rect position, bool value, string text) { return ClickedIn(position) ? !value : value; }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (!Input.GetMouseButton(0) || !MouseIn(position) || position.width <= 0f) return value;
            float fraction = Mathf.Clamp01((Input.mousePosition.x - position.x) / position.width);
            return leftValue + fraction * (rightValue - leftValue);
        }

        public static void Label(Rect position, string text)
        {
            if (labelsFrame != Time.frameCount)
            {
                Labels.Clear();
                labelsFrame = Time.frameCount;
            }
            Labels.Add(text);
        }

        internal static void ResetLabels() { Labels.Clear(); labelsFrame = -1; }
    }
}
