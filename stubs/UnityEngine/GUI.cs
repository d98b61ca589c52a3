// Stand-in for the Unity engine (UnityEngine.dll), not Unity's code: the immediate-mode GUI.
// Nothing is drawn. A button is pressed when the host's click of this frame falls in its rect,
// after the group, window, scroll and matrix offsets; labels and button texts are noted in
// EngineHost.Drawn.
using System.Collections.Generic;

namespace UnityEngine {
    public static class GUI {
        public delegate void WindowFunction(int id);
        static Vector2 offset;
        static readonly Stack<Vector2> offsets = new Stack<Vector2>();
        static Matrix4x4 guiMatrix;

        public static Matrix4x4 matrix { get => guiMatrix; set => guiMatrix = value; }
        public static Color color { get; set; } = Color.white;
        public static GUISkin skin { get; set; }

        internal static void BeginFrame() { offset = Vector2.zero; offsets.Clear(); guiMatrix = default; color = Color.white; }
        static void Push(float x, float y) { offsets.Push(offset); offset = new Vector2(offset.x + x, offset.y + y); }
        static void Pop() => offset = offsets.Count > 0 ? offsets.Pop() : Vector2.zero;
        static Vector2 Mouse => new Vector2(Input.mousePosition.x - offset.x - guiMatrix.translation.x, Screen.height - Input.mousePosition.y - offset.y - guiMatrix.translation.y);

        /// <summary>
        /// Draws nothing here, unlike Unity, which draws the image in the rect.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { }
        public static void Label(Rect position, string text) => EngineHost.Drawn.Add(text);
        public static bool Button(Rect position, string text) {
            EngineHost.Drawn.Add(text);
            return Input.GetMouseButtonDown(0) && position.Contains(Mouse);
        }
        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);
        // The host's typed text goes to the field under the mouse.
        public static string TextField(Rect position, string text) {
            if (EngineHost.typed == null || !position.Contains(Mouse)) return text;
            text = EngineHost.typed;
            EngineHost.typed = null;
            return text;
        }
        // Held down in the bar, the mouse sets the value.
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) =>
            Input.GetMouseButton(0) && position.Contains(Mouse) ? leftValue + (Mouse.x - position.x) / position.width * (rightValue - leftValue) : value;
        /// <summary>
        /// The rect comes back unchanged here, while Unity returns it as the user may have dragged
        /// it.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
            Push(clientRect.x, clientRect.y);
            func(id);
            Pop();
            return clientRect;
        }
        /// <summary>
        /// Both window calls are empty here; in Unity they move focus or stacking order between
        /// windows.
        /// </summary>
        public static void FocusWindow(int windowID) { }
        public static void BringWindowToFront(int windowID) { }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
            Push(position.x - scrollPosition.x, position.y - scrollPosition.y);
            return scrollPosition;
        }
        public static void EndScrollView() => Pop();
        public static void BeginGroup(Rect position) => Push(position.x, position.y);
        public static void EndGroup() => Pop();
    }

    // OnGUI runs once a frame here, as that frame's repaint.
    public enum EventType { Repaint }

    public class Event {
        public static Event current { get; } = new Event();
        /// <summary>
        /// Always Repaint here, unlike Unity, where the current event can also be a layout, mouse
        /// or key event.
        /// </summary>
        public EventType type => EventType.Repaint;
    }

    public class GUISkin : Object {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        public GUIStyle GetStyle(string styleName) => styles.TryGetValue(styleName, out GUIStyle s) ? s : styles[styleName] = new GUIStyle();
    }

    public class GUIStyle {
        public GUIStyleState normal { get; } = new GUIStyleState();
        public GUIStyleState focused { get; } = new GUIStyleState();
        public GUIStyleState active { get; } = new GUIStyleState();
        public RectOffset padding { get; } = new RectOffset();
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
    }

    public class GUIStyleState {
        public Texture2D background { get; set; }
    }

    public class RectOffset {
        public int top { get; set; }
    }
}
