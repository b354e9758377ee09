// Stand-in for the Unity engine's social platform and ads services, so the game's scripts run on
// .NET here. Not the engine's code. Nobody signs in here; an ad "plays" at once and reports that
// it finished on the next frame.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.ILocalUser localUser { get; } = new SocialPlatforms.LocalUser();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { Today, Week, AllTime }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    sealed class LocalUser : ILocalUser
    {
        /// <summary>Answers false: no sign-in service is here.</summary>
        public void Authenticate(Action<bool> callback) { callback(false); }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public static class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value) { Debug.Log("GameCenter: achievement banner " + value); }

        public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope)
        {
            Debug.Log("GameCenter: leaderboard " + leaderboardID + " " + timeScope);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Plays the ad; it ends after this call has returned, on the next frame.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement: playing " + placementId);
            if (options?.resultCallback != null) EngineHost.OnNextFrame(() => options.resultCallback(ShowResult.Finished));
        }
    }
}
