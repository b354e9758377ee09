/*
 * Shows a button that logs one unlocked-achievement app event with a description parameter, then
 * adds a hint line to the on-screen log.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity.Example
{
    class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";
                const string logEventName = AppEventName.UnlockedAchievement;
                // Null means the event carries no value to sum.
                float? logValueToSum = null;
                var logParameters = new Dictionary<string, object> { { AppEventParameterName.Description, "Clicked 'Log AppEvent' button" } };
                FB.LogAppEvent(logEventName, logValueToSum, logParameters);
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
