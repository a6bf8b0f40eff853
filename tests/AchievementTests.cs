using System.Linq;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AchievementTests
    {
        const string Grid = "UI Root/pnl_Achivement/_Grid/";

        // An existing player who is at the tutorial's last step (a new account starts in tutorial 1).
        static Run AtTheTutorialsEnd(string device)
        {
            new Run(device).Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            Run run = new Run(device, freshServer: false);
            TutorialManager.setTutorialFromConfig(3);
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            return run;
        }

        [Fact]
        public void FinishingTheTutorialUnlocksItsAchievementWhoseRewardIsCollectedOnce()
        {
            Run run = AtTheTutorialsEnd("ach-device-1");
            int coins = PlayFabServer.LoggedIn.Currency["01"];
            string notice = run.Do("click PnlTutorialMain.onclick", "wait 1", "show");
            Assert.Contains("UI Root/AchivementEffect/InfoText: " + LocalizedString.GetText("Ach029Unlock"), notice);

            string page = run.Do("wait 4", "click MainMenuManager.gotoAchivement", "wait 1", "tap " + Grid + "Ach030/btnRedeem",
                "tap " + Grid + "0_Ach029/btnRedeem", "tap " + Grid + "1_Ach029/btnRedeem", "wait 1", "show");
            Assert.Contains("error: no active button " + Grid + "Ach030/btnRedeem", page);
            Assert.Contains("error: no active button " + Grid + "1_Ach029/btnRedeem", page);
            Assert.Contains(Grid + "1_Ach029/lblText: " + LocalizedString.GetText("Ach029Unlock"), page);
            run.Do("click MainMenuManager.gotoProfile", "wait 1");
            Assert.Equal("ach29", MainMenuManager.instance.pnl_Profile.GetComponent<ProfileManager>().listaAchivement[0].GetComponent<UI2DSprite>().sprite2D.name);
            Assert.Equal(coins + AchievementData.objectList["Ach029"].rewardcoins, PlayFabServer.LoggedIn.Currency["01"]);
            Assert.Single(PlayFabServer.Events, e => e.EventName == "raldavia_achievement_redeem");
            Assert.DoesNotContain(Engine.Exceptions, e => e.StackTrace.Contains("Achiv"));
        }

        [Fact]
        public void TheCountersAndTheUnlockedAchievementSurviveANewLogin()
        {
            AtTheTutorialsEnd("ach-device-2").Do("click PnlTutorialMain.onclick", "wait 1");
            string shown = new Run("ach-device-2", freshServer: false).Do("click StartMenuManager.onLoginGuestClick", "wait 5", "show");
            Assert.Contains("\"CompletaTurorial\":\"1\"", AchivementChecker.instance.getAchievementStatsString());
            Assert.Equal(AchievementState.unlocked, AchievementData.objectList["Ach029"].state);
            Assert.DoesNotContain("AchivementEffect/InfoText", shown);
        }
    }
}
