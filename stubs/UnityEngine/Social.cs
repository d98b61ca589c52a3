// Stand-in for the Unity engine (UnityEngine.dll), not Unity's code: Game Center is not here.
// Signing in succeeds and reports back; scores and the leaderboard view are logged.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
    public static class Social {
        public static ILocalUser localUser { get; internal set; } = new LocalUser();
        public static void ReportScore(long score, string board, Action<bool> callback) {
            Debug.Log("Social: report score " + score + " to " + board);
            callback(true);
        }
    }

    class LocalUser : ILocalUser {
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback) {
            Debug.Log("Social: signed in");
            authenticated = true;
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms {
    public interface ILocalUser {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public enum UserState { Online }

    public interface IUserProfile {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter {
    public class GameCenterPlatform {
        public void ShowLeaderboardUI() => Debug.Log("Social: show leaderboard");
    }
}
