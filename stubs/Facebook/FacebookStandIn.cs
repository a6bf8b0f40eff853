// Settings of the Facebook sign-in stand-in: the stand-in user, how a login ends, who is signed in on this device, and the user's picture.
using UnityEngine;

namespace Facebook.Unity
{
    public enum LoginOutcome
    {
        Succeed,
        Fail,
        Cancel
    }

    public static class FacebookStandIn
    {
        public static string UserId;
        public static string UserName;
        public static string Email;
        public static string AccessToken;
        public static string PictureUrl;          // null: the user's picture address on the stand-in graph host
        public static LoginOutcome Outcome;
        public static string AppLinkUrl;
        public static bool LoggedIn;

        static FacebookStandIn()
        {
            Engine.OnReset += Reset;
            Reset();
        }

        public static void Reset()
        {
            UserId = "100001";
            UserName = "Stand-in User";
            Email = "standin.user@example.com";
            AccessToken = "token-100001";
            PictureUrl = null;
            Outcome = LoginOutcome.Succeed;
            AppLinkUrl = string.Empty;
            LoggedIn = false;
        }

        public static string UserPictureUrl()
        {
            return PictureUrl ?? "http://graph.facebook.standin/" + UserId + "/picture";
        }

        // The user's picture: one colour computed from the user id, published under the URL so a WWW load of it succeeds.
        public static Texture2D PublishPicture(string userId, string url)
        {
            int hash = 17;
            foreach (char c in userId)
            {
                hash = hash * 31 + c;
            }
            Color color = new Color((hash & 255) / 255f, ((hash >> 8) & 255) / 255f, ((hash >> 16) & 255) / 255f, 1f);
            Texture2D picture = new Texture2D(32, 32);
            for (int y = 0; y < picture.height; y++)
            {
                for (int x = 0; x < picture.width; x++)
                {
                    picture.SetPixel(x, y, color);
                }
            }
            Engine.Publish(url, picture);
            return picture;
        }
    }
}
