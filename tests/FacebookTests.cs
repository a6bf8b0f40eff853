/*
 * Covers Facebook login: reaching the main menu as the Facebook user, linking that user to a guest
 * account, and the pop-up shown when the phone remembers a different Facebook id. It also checks
 * that the access token never appears in the log and that repeated or cancelled logins run only
 * once. Logged captures what the game writes to Console.Error during a set of commands, so the
 * tests can search that text. Server accounts are read from PlayFabServer.Accounts after each
 * flow.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Facebook.Unity;
using GameAnalyticsSDK;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FacebookTests
    {
        const string Login = "click StartMenuManager.OnFacebookLoginClick";

        // What the game writes to the device log while the commands run.
        static string Logged(Run run, params string[] lines)
        {
            // Console.Error is swapped for a StringWriter, and the old writer is put back in
            // finally. This keeps the redirection from leaking into later tests even when Do
            // throws.
            TextWriter error = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                run.Do(lines);
            }
            finally
            {
                Console.SetError(error);
            }
            return log.ToString();
        }

        [Fact]
        public void FacebookLoginReachesTheMainMenuAsThatUser()
        {
            // The first run creates the account through Facebook. The run checked below logs in
            // again on the same server.
            new Run().Do(Login, "wait 5");
            Run run = new Run(freshServer: false);
            string shown = run.Do(Login, "wait 5", "scene", "show");
            Assert.Contains("MainMenu", shown);
            Assert.Contains("lblName: " + FacebookStandIn.UserName, shown);
            Assert.Equal(FacebookStandIn.UserId, PlayerPrefs.GetString("fbid"));
            Assert.Equal(tutorialState.noTut, TutorialManager.state);
            // Logging in a second time must reuse that account rather than create another one.
            Assert.Single(PlayFabServer.Accounts);
        }

        [Fact]
        public void AFacebookUserWithNoAccountGetsAGuestAccountLinkedToIt()
        {
            Run run = new Run();
            string shown = run.Do(Login, "wait 5", "scene", "show");
            Assert.Contains("MainMenu", shown);
            Assert.Contains("lblName: " + FacebookStandIn.UserName, shown);
            // A single account holds both sides: a guest CustomId, and the Facebook token, name
            // and picture URL stored on it.
            PlayFabServer.Account account = Assert.Single(PlayFabServer.Accounts);
            Assert.NotNull(account.CustomId);
            Assert.Equal(FacebookStandIn.AccessToken, account.FacebookToken);
            Assert.Equal(FacebookStandIn.UserName, account.DisplayName);
            Assert.Equal(FacebookStandIn.UserPictureUrl(), account.Data["profileImageUrl"]);
        }

        [Fact]
        public void ConfirmingTheAccountSwitchSignsInWithTheNewUser()
        {
            Run run = new Run();
            // A stored fbid that differs from the Facebook user who logs in is what brings up the
            // account-switch pop-up.
            PlayerPrefs.SetString("fbid", "another-user");
            Assert.Contains("pnl_Popup_fbLogin/Title", run.Do(Login, "wait 5", "show"));
            // btn1 confirms the switch, and the login goes on as the new Facebook user.
            string shown = run.Do("tap UI Root/pnl_Popup_fbLogin/btn1", "wait 5", "scene", "show");
            Assert.Contains("MainMenu", shown);
            Assert.Contains("lblName: " + FacebookStandIn.UserName, shown);
        }

        [Fact]
        public void ClosingTheAccountSwitchGoesOnWithThePhonesGuestAccount()
        {
            Run run = new Run();
            PlayerPrefs.SetString("fbid", "another-user");
            run.Do(Login, "wait 5");
            // Closing the pop-up instead keeps the phone's guest account.
            string shown = run.Do("tap UI Root/pnl_Popup_fbLogin/close", "wait 5", "scene");
            Assert.Contains("MainMenu", shown);
            PlayFabServer.Account account = Assert.Single(PlayFabServer.Accounts);
            // That account's CustomId is the device id, and no Facebook token was attached to it.
            Assert.Equal(Engine.DeviceId, account.CustomId);
            Assert.Null(account.FacebookToken);
        }

        [Fact]
        public void TheAccessTokenStaysOutOfTheDeviceLog()
        {
            Assert.DoesNotContain(FacebookStandIn.AccessToken, Logged(new Run(), Login, "wait 5"));
        }

        [Fact]
        public void ALoginAfterACancelledOneSignsInOnce()
        {
            Run run = new Run();
            // The first login attempt is cancelled and the second succeeds, all in one run.
            run.Do("set facebook cancel", Login, "wait 2", "set facebook succeed", Login, "wait 5");
            // Across both attempts, exactly one event with this text may be recorded.
            Assert.Single(GameAnalytics.Events, e => e == "Design ERROR:PlayFabCode:LoginFacebook:1001:400");
        }

        [Fact]
        public void AfterLogoutTheNextLoginRunsOnceAndLoadsThePictureOnce()
        {
            Run run = new Run();
            // The login and logout are done before capturing, so the log below holds only the
            // login that follows the logout.
            run.Do(Login, "wait 5", "click MainPanelHandler.OnOptionsClick", "wait 1", "click OptionMenuManager.onlogout", "wait 3");
            string log = Logged(run, Login, "wait 5");
            // Each marker must appear exactly once, so the login handler and the picture load were
            // not run twice.
            Assert.Single(Regex.Matches(log, "onfacebookLogin true"));
            Assert.Single(Regex.Matches(log, "LoadProfileImage"));
        }
    }
}
