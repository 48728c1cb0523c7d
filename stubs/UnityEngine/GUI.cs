// Stand-in for Unity's immediate-mode GUI and GUILayout (engine, not served by any registry): nothing is drawn; a button answers true when the host clicked its label.
namespace UnityEngine {
    public class GUILayoutOption {
    }

    public static class GUI {
        public delegate void WindowFunction(int id);

        public static Matrix4x4 matrix = Matrix4x4.identity;

        internal static bool Clicked(string text) {
            if (Host.clickedGUIButton == null || Host.clickedGUIButton != text) return false;
            Host.clickedGUIButton = null;
            return true;
        }

        public static bool Button(Rect position, string text) {
            return Clicked(text);
        }

        /// <summary>
        /// Runs the window's function and hands clientRect back unchanged; since DragWindow is
        /// empty, the window never moves, unlike Unity, where dragging moves it.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
            func(id);
            return clientRect;
        }

        public static void DragWindow(Rect position) {
        }
    }

    public static class GUILayout {
        public static void Label(string text, params GUILayoutOption[] options) {
        }

        public static bool Button(string text, params GUILayoutOption[] options) {
            return GUI.Clicked(text);
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) {
            return GUI.Clicked(text) ? !value : value;
        }

        public static void Space(float pixels) {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options) {
        }

        public static void EndHorizontal() {
        }

        public static void BeginVertical(params GUILayoutOption[] options) {
        }

        public static void EndVertical() {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) {
            return scrollPosition;
        }

        public static void EndScrollView() {
        }
    }
}
