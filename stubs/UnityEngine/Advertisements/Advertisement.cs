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
    // ad covers the game until the player comes back (Host.Resume), then ends with Host.adResult
    // (Finished by default); one that fails to show ends on the next frame.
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
            Action end = () => {
                isShowing = false;
                if (options != null && options.resultCallback != null) options.resultCallback(result);
            };
            if (result == ShowResult.Failed) {
                new GameObject("Advertisement").AddComponent<AdPlayer>().end = end;
                return;
            }
            Host.adsShown++;
            isShowing = true;
            Host.Cover(end);
        }

        internal static void Reset() {
            isInitialized = false;
            isShowing = false;
        }
    }

    class AdPlayer : MonoBehaviour {
        public Action end;

        void Update() {
            Destroy(gameObject);
            end();
        }
    }
}
