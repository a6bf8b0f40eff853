// Stand-in for the Facebook SDK's FB calls, Constants and results (sign-in service, plain stand-in): answers from FacebookStandIn a frame later.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public class FacebookResult : IResult
    {
        public FacebookResult(string error, Dictionary<string, string> data)
        {
            Error = error;
            RawResult = data == null ? string.Empty : JsonSerializer.Serialize(data);
        }

        public string Error { get; private set; }
        public string RawResult { get; private set; }
    }

    public static class Constants
    {
        // The stand-in player plays a phone.
        public static bool IsMobile
        {
            // Fixed at true in this stub, while in the Facebook SDK it depends on the platform the
            // build runs on.
            get { return true; }
        }
    }

    public static class FB
    {
        /// <summary>
        /// Answers even though FB.Init was never called, unlike the Facebook SDK, which throws
        /// until FB.Init has loaded it.
        /// </summary>
        public static void GetAppLink(Action<IResult> callback)
        {
            Answer("GetAppLink", null, new Dictionary<string, string> { { "url", FacebookStandIn.AppLinkUrl } }, callback);
        }

        static void Answer(string call, string error, Dictionary<string, string> data, Action<IResult> callback)
        {
            Debug.Log("[FB] " + call + (error == null ? string.Empty : ": " + error));
            Engine.Later(() => callback(new FacebookResult(error, error == null ? data : null)));
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(Action<IResult> callback)
            {
                Answer("RefreshCurrentAccessToken", FacebookStandIn.LoggedIn ? null : "no user is logged in",
                    new Dictionary<string, string> { { "access_token", FacebookStandIn.AccessToken }, { "user_id", FacebookStandIn.UserId } }, callback);
            }

            public static void FetchDeferredAppLinkData(Action<IResult> callback)
            {
                Answer("FetchDeferredAppLinkData", null, new Dictionary<string, string> { { "url", FacebookStandIn.AppLinkUrl } }, callback);
            }
        }
    }
}
