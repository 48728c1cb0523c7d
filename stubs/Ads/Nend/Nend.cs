// Stand-in for the nend ad SDK's Unity plugin (outside code, not served by any registry); logs what reaches it.
using UnityEngine;

namespace NendUnityPlugin.AD {
    public class NendAdBanner : MonoBehaviour {
        public void Show() {
            Debug.Log("[nend] show banner " + name);
        }
    }

    public class NendAdIcon : MonoBehaviour {
        public void Show() {
            Debug.Log("[nend] show icon " + name);
        }

        public void Hide() {
            Debug.Log("[nend] hide icon " + name);
        }
    }

    public class NendAdInterstitial {
        public static readonly NendAdInterstitial Instance = new NendAdInterstitial();
        string spotId;

        public void Load(string apiKey, string spotId) {
            this.spotId = spotId;
            Debug.Log("[nend] load interstitial " + spotId);
        }

        public void Show() {
            Debug.Log("[nend] show interstitial " + spotId);
        }
    }
}
