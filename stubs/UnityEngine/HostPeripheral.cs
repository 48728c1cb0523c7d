// Host-facing part of the engine stand-in (not Unity API): input, screen, language, GUI clicks, ads and social state.
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;

namespace UnityEngine {
    public static partial class Host {
        public static Vector3 mousePosition;
        public static bool mouseDown;
        internal static int mouseChangedFrame = -1;

        // GetMouseButtonDown/Up answer true during the next frame after the button changes.
        public static void SetMouse(Vector3 position, bool down) {
            mousePosition = position;
            if (down != mouseDown) mouseChangedFrame = Time.frameCount + 1;
            mouseDown = down;
        }

        public static int screenWidth = 720, screenHeight = 1280;
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        public static Action<string> loadLevelAdditive;
        public static string openedURL;

        // The label of the GUI.Button/GUILayout.Button (or Toggle) that answers true on the next OnGUI.
        public static string clickedGUIButton;

        public static bool adReady = true;
        public static ShowResult adResult = ShowResult.Finished;
        public static int adsShown;

        public static bool socialSignIn = true;
        public static string socialUIShown;
        public static readonly Dictionary<string, double> socialAchievements = new Dictionary<string, double>();
        public static readonly List<KeyValuePair<string, long>> socialScores = new List<KeyValuePair<string, long>>();

        // Puts back the defaults of everything above (PlayerPrefs stay in their file).
        public static void ResetPeripheral() {
            mousePosition = Vector3.zero;
            mouseDown = false;
            mouseChangedFrame = -1;
            screenWidth = 720;
            screenHeight = 1280;
            systemLanguage = SystemLanguage.English;
            loadLevelAdditive = null;
            openedURL = null;
            clickedGUIButton = null;
            adReady = true;
            adResult = ShowResult.Finished;
            adsShown = 0;
            Advertisement.Reset();
            socialSignIn = true;
            socialUIShown = null;
            socialAchievements.Clear();
            socialScores.Clear();
            Social.user = new SocialPlatforms.LocalUser();
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            Application.targetFrameRate = -1;
        }
    }
}
