/*
 * Drives the game through Run scripts of clicks, taps, waits and screen dumps against the
 * PlayFabServer fake, then checks achievement state, coins, events and saved counters. Each test
 * uses its own device id. Creating a second Run with freshServer: false for the same device logs
 * in again over what the earlier run saved, which is how persistence across logins is tested.
 * Achievement state is read from statics such as AchievementData.objectList and
 * PlayFabServer.LoggedIn, so every assertion must come after the Run calls that change it.
 */
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AchievementTests
    {
        /// <summary>
        /// Path prefix of the achievement grid's entries; an entry's name can carry an index before
        /// the id, as in 0_Ach029.
        /// </summary>
        const string Grid = "UI Root/pnl_Achivement/_Grid/";
        const string FixedTarget = "{\"type\":0,\"targetid\":\"Target01\",\"x\":\"0\",\"y\":\"0\",\"z\":\"20\",\"scalex\":\"2\",\"scaley\":\"2\"}";
        /// <summary>
        /// Three copies of one target at x 0, y 0, z 20 with scale 2; it is stored below as the
        /// title data of LevelIron01 and LevelAcog01, so both matches use the same fixed targets.
        /// </summary>
        const string FixedTargets = "{\"targets\":[" + FixedTarget + "," + FixedTarget + "," + FixedTarget + "]}";

        // An existing player who is at the tutorial's last step (a new account starts in tutorial 1).
        static Run AtTheTutorialsEnd(string device)
        {
            new Run(device).Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            Run run = new Run(device, freshServer: false);
            // Set between the logins, once the first login has created the account.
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
            // Exactly one reward and one redeem event, although three redeem buttons were tapped.
            Assert.Equal(coins + AchievementData.objectList["Ach029"].rewardcoins, PlayFabServer.LoggedIn.Currency["01"]);
            Assert.Single(PlayFabServer.Events, e => e.EventName == "raldavia_achievement_redeem");
            // Any exception logged by the engine whose stack passes through achievement code fails
            // the test.
            Assert.DoesNotContain(Engine.Exceptions, e => e.StackTrace.Contains("Achiv"));
        }

        [Fact]
        public void TheCountersOfARepairAndANewWeaponSurviveANewLogin()
        {
            Run run = new Run("ach-device-2");
            TutorialManager.completeTutorial();
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "click MainMenuManager.gotoNewWeapon Weap02_Iron", "tap pnl_NewWeapon/btn_Proceed");
            PlayerWeaponData worn = DataManager.Instance.PlayerWaponDataList["Weap02_Iron"];
            // Wears the weapon down to zero maintenance, so that the shop offers the repair tapped
            // next.
            while (worn.maintenance > 0)
            {
                worn.damageWeapon();
            }
            run.Do("click WeaponButtonHandler.OnShopClick", "wait 1", "tap btn_state", "wait 1", "tap pnl_RepairWeapon/btn_Proceed", "wait 1");
            Assert.Equal(AchievementState.unlocked, AchievementData.objectList["Ach025"].state);

            // A new Run on the same device that does not reset the server, so the counters below
            // come from what the first login saved.
            string shown = new Run("ach-device-2", freshServer: false).Do("click StartMenuManager.onLoginGuestClick", "wait 5", "show");
            string counters = AchivementChecker.instance.getAchievementStatsString();
            Assert.Contains("\"Esegui_X_Manutenzioni\":\"1\"", counters);
            Assert.Contains("\"Sblocca_X_Armi\":\"1\"", counters);
            Assert.Equal(AchievementState.unlocked, AchievementData.objectList["Ach025"].state);
            // The already unlocked Ach025 is not announced again on the new login.
            Assert.DoesNotContain("AchivementEffect/InfoText", shown);
        }
    
        // Plays a match of the category on targets painted one colour, shooting at their centre, to the main menu.
        static void Win(Run run, string category, Color paint)
        {
            run.Do("click MainMenuManager.goToMain", "click MainPanelHandler.Category" + category + "Click", "wait 1", "click ScenarioHandler.onBtnPlayClick", "wait 8");
            Run.PaintTargets(paint);
            // The LookAtMouse check ends the loop if the shooting view is gone before the game
            // reports ended.
            while (GameManager.gamestate != GameState.ended && LookAtMouse.instance != null)
            {
                Run.Aim();
                run.Do("wait 0.3", "click GameUiManager.onShootClick", "wait 3");
            }
            run.Do("wait 3", "click EndScreenManager.onNoAdsClick", "wait 5", "click LevelUpPnl.onContinueClick", "wait 5");
        }

        [Fact]
        public void ALevelUpCountsTheNewLevelAndPerfectCentresCountOnlyForTheirCategory()
        {
            Run run = new Run("ach-device-3");
            // Set before login so that both levels load the fixed targets.
            PlayFabServer.SetTitleData("LevelIron01", FixedTargets);
            PlayFabServer.SetTitleData("LevelAcog01", FixedTargets);
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            TutorialManager.completeTutorial();
            run.Do("click MainMenuManager.gotoNewWeapon Weap03_Acog", "tap pnl_NewWeapon/btn_Proceed");
            Win(run, "Iron", Color.red);
            Win(run, "Acog", new Color(1f, 1f, 0f, 1f));
            // Two wins raise the player to level 2, which unlocks Ach030; with one match in each
            // category, Ach018 unlocks while Ach019 stays locked.
            Assert.Equal(2, PlayerData.Instance.level);
            Assert.Equal(AchievementState.unlocked, AchievementData.objectList["Ach030"].state);
            Assert.Equal(AchievementState.unlocked, AchievementData.objectList["Ach018"].state);
            Assert.Equal(AchievementState.LOCKED, AchievementData.objectList["Ach019"].state);
        }
    }
}
