// Stand-in for Stan's Assets' Facebook sign-in (sign-in service, plain stand-in): signs in the user of FacebookStandIn, answering a frame later.
using System;
using Facebook.Unity;
using SA.Common.Pattern;
using UnityEngine;

public class SPFacebook : Singleton<SPFacebook>
{
    public static event Action OnInitCompleteAction;
    public static event Action<FB_LoginResult> OnAuthCompleteAction;
    public static event Action<FB_PostResult> OnPostingCompleteAction;
    public static event Action<FB_Result> OnUserDataRequestCompleteAction;
    public static event Action OnLogOut;

    public FB_UserInfo userInfo;
    readonly SPFacebookSession session = new SPFacebookSession();

    static SPFacebook()
    {
        Engine.OnReset += () =>
        {
            OnInitCompleteAction = null;
            OnAuthCompleteAction = null;
            OnPostingCompleteAction = null;
            OnUserDataRequestCompleteAction = null;
            OnLogOut = null;
        };
    }

    public bool IsInited { get; private set; }

    public bool IsLoggedIn
    {
        get { return FacebookStandIn.LoggedIn; }
    }

    public string UserId
    {
        get { return IsLoggedIn ? FacebookStandIn.UserId : string.Empty; }
    }

    public SPFacebookSession FB
    {
        get { return session; }
    }

    public void Init()
    {
        Debug.Log("[SPFacebook] Init");
        Engine.Later(() =>
        {
            IsInited = true;
            if (OnInitCompleteAction != null)
            {
                OnInitCompleteAction();
            }
        });
    }

    /// <summary>
    /// No Facebook dialog or SDK call happens in this stub: the outcome is read from
    /// FacebookStandIn.Outcome, or is Fail while Engine.NetworkOn is false, and being signed in is
    /// only the LoggedIn flag.
    /// </summary>
    public void Login()
    {
        Debug.Log("[SPFacebook] Login");
        Engine.Later(() =>
        {
            LoginOutcome outcome = Engine.NetworkOn ? FacebookStandIn.Outcome : LoginOutcome.Fail;
            FacebookStandIn.LoggedIn = outcome == LoginOutcome.Succeed;
            if (FacebookStandIn.LoggedIn)
            {
                FacebookStandIn.PublishPicture(FacebookStandIn.UserId, FacebookStandIn.UserPictureUrl());
            }
            Debug.Log("[SPFacebook] Login " + outcome + " for " + FacebookStandIn.UserId);
            FB_LoginResult result = new FB_LoginResult(outcome == LoginOutcome.Succeed, outcome == LoginOutcome.Cancel,
                outcome == LoginOutcome.Fail ? "login failed" : null);
            if (OnAuthCompleteAction != null)
            {
                OnAuthCompleteAction(result);
            }
        });
    }

    public void Logout()
    {
        Debug.Log("[SPFacebook] Logout");
        FacebookStandIn.LoggedIn = false;
        userInfo = null;
        Engine.Later(() =>
        {
            if (OnLogOut != null)
            {
                OnLogOut();
            }
        });
    }

    /// <summary>
    /// User data is copied from the fields of FacebookStandIn instead of a Graph request, and the
    /// call fails when signed out or offline.
    /// </summary>
    public void LoadUserData()
    {
        Debug.Log("[SPFacebook] LoadUserData");
        Engine.Later(() =>
        {
            bool loaded = IsLoggedIn && Engine.NetworkOn;
            if (loaded)
            {
                userInfo = new FB_UserInfo(FacebookStandIn.UserId, FacebookStandIn.UserName, FacebookStandIn.Email, FacebookStandIn.UserPictureUrl());
            }
            if (OnUserDataRequestCompleteAction != null)
            {
                OnUserDataRequestCompleteAction(new FB_Result(loaded, loaded ? null : "user data not loaded"));
            }
        });
    }
}

public class SPFacebookSession
{
    public string AccessToken
    {
        get { return FacebookStandIn.LoggedIn ? FacebookStandIn.AccessToken : null; }
    }
}
