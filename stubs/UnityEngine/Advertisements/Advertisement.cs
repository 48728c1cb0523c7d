// Stand-in for Unity Ads' UnityEngine.Advertisements (outside SDK, not served by any registry): an ad service whose ad result the host sets.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    // An ad is ready once initialized while the host says one is available (Host.adReady). A shown
    // ad ends on the next frame with Host.adResult (Finished by default).
    public static class Advertisement {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string appId, bool testMode = false) {
            Debug.Log("Advertisement: initialized " + appId);
            isInitialized = true;
        }

        public static bool IsReady(string zoneId = null) {
            return isInitialized && Host.adReady;
        }

        public static bool isShowing { get; internal set; }

        public static void Show(string zoneId = null, ShowOptions options = null) {
            var result = IsReady(zoneId) ? Host.adResult : ShowResult.Failed;
            Debug.Log("Advertisement: show " + (zoneId ?? "default zone") + " -> " + result);
            if (result != ShowResult.Failed) {
                Host.adsShown++;
                isShowing = true;
            }
            new GameObject("Advertisement").AddComponent<AdPlayer>().Play(result, options);
        }

        internal static void Reset() {
            isInitialized = false;
            isShowing = false;
        }
    }

    class AdPlayer : MonoBehaviour {
        ShowResult result;
        ShowOptions options;

        public void Play(ShowResult result, ShowOptions options) {
            this.result = result;
            this.options = options;
        }

        void Update() {
            Advertisement.isShowing = false;
            Destroy(gameObject);
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}
