using Facebook.Unity;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FacebookTests
    {
        const string Login = "click StartMenuManager.OnFacebookLoginClick";

        [Fact]
        public void FacebookLoginReachesTheMainMenuAsThatUser()
        {
            new Run().Do(Login, "wait 5");
            Run run = new Run(freshServer: false);
            string shown = run.Do(Login, "wait 5", "scene", "show");
            Assert.Contains("MainMenu", shown);
            Assert.Contains("lblName: " + FacebookStandIn.UserName, shown);
            Assert.Equal(FacebookStandIn.UserId, PlayerPrefs.GetString("fbid"));
            Assert.Equal(tutorialState.noTut, TutorialManager.state);
            Assert.Single(PlayFabServer.Accounts);
        }

        [Fact]
        public void AFacebookUserWithNoAccountGetsAGuestAccountLinkedToIt()
        {
            Run run = new Run();
            string shown = run.Do(Login, "wait 5", "scene", "show");
            Assert.Contains("MainMenu", shown);
            Assert.Contains("lblName: " + FacebookStandIn.UserName, shown);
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
            PlayerPrefs.SetString("fbid", "another-user");
            Assert.Contains("pnl_Popup_fbLogin/Title", run.Do(Login, "wait 5", "show"));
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
            string shown = run.Do("tap UI Root/pnl_Popup_fbLogin/close", "wait 5", "scene");
            Assert.Contains("MainMenu", shown);
            PlayFabServer.Account account = Assert.Single(PlayFabServer.Accounts);
            Assert.Equal(Engine.DeviceId, account.CustomId);
            Assert.Null(account.FacebookToken);
        }
    }
}
