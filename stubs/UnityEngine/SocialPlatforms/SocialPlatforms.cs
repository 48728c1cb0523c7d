// Stand-in for Unity's UnityEngine.SocialPlatforms interfaces and local implementation (engine, not served by any registry).
using System;

namespace UnityEngine.SocialPlatforms {
    public interface ILocalUser {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface IAchievement {
        string id { get; set; }
        bool completed { get; }
    }

    // Signs in when the host lets it (Host.socialSignIn, true by default).
    public class LocalUser : ILocalUser {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback) {
            authenticated = Host.socialSignIn;
            Debug.Log("Social: sign-in " + (authenticated ? "succeeded" : "failed"));
            if (callback != null) callback(authenticated);
        }
    }

    public class Achievement : IAchievement {
        public string id { get; set; }
        public double percentCompleted { get; set; }
        public bool completed { get { return percentCompleted >= 100; } }
    }
}
