// Stand-in for the Facebook SDK and its example menus' base classes, so the game's scripts run on
// .NET here. Not the SDK's code: nobody is signed in, so the calls answer at once with an error
// that says so; app events are recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        string RawResult { get; }
    }

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    sealed class Result : IResult
    {
        public string Error { get; set; }

        public string RawResult { get; set; }
    }

    public static class AppEventName
    {
        public const string UnlockedAchievement = "fb_mobile_achievement_unlocked";
    }

    public static class AppEventParameterName
    {
        public const string Description = "fb_description";
    }

    public static class Constants
    {
        /// <summary>The game is a mobile game.</summary>
        public static bool IsMobile { get { return true; } }
    }

    public static class FB
    {
        public static string AppId = "";

        /// <summary>The app events logged, as name and parameters.</summary>
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> LoggedEvents =
            new List<KeyValuePair<string, Dictionary<string, object>>>();

        static IResult NotSignedIn(string call)
        {
            return new Result { Error = call + ": nobody is signed in", RawResult = "" };
        }

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            LoggedEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(logEvent, parameters));
        }

        public static void GetAppLink(FacebookDelegate<IResult> callback) { callback(NotSignedIn("GetAppLink")); }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IResult> callback)
            {
                callback(NotSignedIn("RefreshCurrentAccessToken"));
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IResult> callback)
            {
                callback(NotSignedIn("FetchDeferredAppLinkData"));
            }
        }
    }
}

namespace Facebook.Unity.Example
{
    public static class LogView
    {
        public static void AddLog(string log) { Debug.Log(log); }
    }

    /// <summary>An example menu: its OnGUI draws GetGui; buttons are GUI buttons.</summary>
    public abstract class MenuBase : MonoBehaviour
    {
        public string Status { get; protected set; } = "Ready";

        protected abstract void GetGui();

        protected bool Button(string label) { return GUI.Button(new Rect(0f, 0f, 200f, 40f), label); }

        protected void HandleResult(IResult result)
        {
            Status = result.Error != null ? "Error - " + result.Error : "Success - " + result.RawResult;
            LogView.AddLog(Status);
        }

        void OnGUI() { GetGui(); }
    }
}
