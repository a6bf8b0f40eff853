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
            Assert.Equal(coins + AchievementData.objectList["Ach029"].rewardcoins, PlayFabServer.LoggedIn.Currency["01"]);
            Assert.Single(PlayFabServer.Events, e => e.EventName == "raldavia_achievement_redeem");
            Assert.DoesNotContain(Engine.Exceptions, e => e.StackTrace.Contains("Achiv"));
        }

        [Fact]
        public void Scratch()
        {
            const string FixedTargets = "{\"targets\":[{\"type\":0,\"targetid\":\"Target01\",\"x\":\"0\",\"y\":\"0\",\"z\":\"20\",\"scalex\":\"2\",\"scaley\":\"2\"},"
            + "{\"type\":0,\"targetid\":\"Target01\",\"x\":\"1\",\"y\":\"0\",\"z\":\"25\",\"scalex\":\"2\",\"scaley\":\"2\"},"
            + "{\"type\":0,\"targetid\":\"Target01\",\"x\":\"-1\",\"y\":\"0\",\"z\":\"30\",\"scalex\":\"2\",\"scaley\":\"2\"}]}";
            Run run = new Run("scr-1");
            PlayFabServer.SetTitleData("LevelIron01", FixedTargets);
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 6");
            TutorialManager.completeTutorial();
            run.Do("click MainPanelHandler.CategoryIronClick", "wait 1", "click ScenarioHandler.onBtnPlayClick", "wait 8");
            string error;
            Texture2D mask = AssetBundles.AssetBundleManager.GetLoadedAssetBundle("targets", out error).m_AssetBundle.LoadAsset<Texture2D>("target01_mask");
            for (int x = 0; x < mask.width; x++)
                for (int y = 0; y < mask.height; y++)
                    mask.SetPixel(x, y, Color.red);
            while (GameManager.gamestate != GameState.ended)
            {
                for (int i = 0; i < 60 && !(GameManager.gamestate == GameState.play && GameManager.Instance.playerTurn); i++) run.Do("wait 0.5");
                LookAtMouse.instance.transform.LookAt(LevelManager.Instance.currentTarget.transform.Find("hitPoint").TransformPoint(new Vector3(0, 0, -0.5f)));
                run.Do("wait 0.3", "click GameUiManager.onShootClick", "wait 1");
            }
            int ex0 = Engine.Exceptions.Count;
            string end = run.Do("wait 3", "scene", "show", "wait 3");
            System.Console.Error.WriteLine("END " + end);
            System.Console.Error.WriteLine("EXC " + ex0 + " " + Engine.Exceptions.Count + " " + string.Join("|", Engine.Exceptions.Select(e => e.Message + e.StackTrace).Distinct()));
            System.Console.Error.WriteLine("GA " + GameAnalyticsSDK.GameAnalytics.Events.Count(e => e.ToString().Contains("ACHIEVEMENTS")));
            System.Console.Error.WriteLine("STATS " + AchivementChecker.instance.getAchievementStatsString() + " LEVEL " + PlayerData.Instance.level);
            string menu = run.Do("click EndScreenManager.onNoAdsClick", "wait 6", "scene", "show", "wait 5");
            System.Console.Error.WriteLine("MENU " + menu);
            System.Console.Error.WriteLine("EXC " + Engine.Exceptions.Count + " GA " + GameAnalyticsSDK.GameAnalytics.Events.Count(e => e.ToString().Contains("ACHIEVEMENTS")) + " PREF " + PlayerPrefs.GetString("UltimiAchivements"));
            Assert.True(false);
        }
    }
}
