// Stand-in for Unity's Input and Screen (engine, not served by any registry): the host sets the mouse and screen.
namespace UnityEngine {
    public static class Input {
        public static Vector3 mousePosition { get { return Host.mousePosition; } }

        public static bool GetMouseButton(int button) {
            return button == 0 && Host.mouseDown;
        }

        public static bool GetMouseButtonDown(int button) {
            return GetMouseButton(button) && Time.frameCount == Host.mouseChangedFrame;
        }
    }

    public static class Screen {
        public static int width { get { return Host.screenWidth; } }
        public static int height { get { return Host.screenHeight; } }
    }
}
