/*
 * Covers buying a crate, from a guest login to the crate panel through to what the server stores.
 * Each test first changes the server's title data or queues failed calls, then taps buy. It then
 * checks the coin balance, the panel shown and the saved weapon records. InCrateShop is the shared
 * starting point. Weapons turns a saved weapons record into one string, so the server's copy and
 * the game's own copy can be compared directly.
 */
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CrateTests
    {
        static Run InCrateShop()
        {
            Run run = new Run();
            // The tutorial is marked complete before the guest login, as in the other tests that
            // need the main panel straight after logging in.
            TutorialManager.completeTutorial();
            // The five-second wait lets the login's server calls finish before the crate button is
            // clicked.
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "click MainPanelHandler.OnCrateClick", "wait 1");
            return run;
        }

        // Each weapon's id, upkeep and upgrade steps, from a "playerweapon" record.
        static string Weapons(string saved)
        {
            // Parses the JSON, takes the "playerweapon" array and writes each weapon's seven
            // fields joined by commas, with weapons joined by semicolons. For example, one weapon
            // with maintenance 3 and every step 0 gives "<id>,3,0,0,0,0,0". Any change to a step
            // or to the upkeep therefore changes the string.
            return string.Join(";", (SimpleJson.DeserializeObject<JsonObject>(saved)["playerweapon"] as JsonArray).Cast<JsonObject>()
                .Select(w => string.Join(",", new[] { "weaponId", "maintenance", "precisionStep", "rangeStep", "zoomStep", "reliabilityStep", "timeStep" }.Select(k => w[k]))));
        }

        [Fact]
        public void ABoughtCratesResultReachesThePlayersWeaponsOnTheServer()
        {
            Run run = InCrateShop();
            // The snapshot is taken from the server's record, right after entering the shop and
            // before the title data is edited.
            string before = Weapons(PlayFabServer.LoggedIn.Data["playerweapon"]);
            // This crate gives only weapons, and only Acog ones.
            PlayFabServer.SetTitleData("Crate", PlayFabServer.TitleData["Crate"].Replace("\"chanceupgrade\":\"40\",\"chancerecharge\":\"10\",\"chancefullrecharge\":\"10\",", "").Replace("75;80-20;17-5;3", "75;80-20;0-5;0"));
            // The last category the player chose is another one.
            GameManager.categoryMode = CategoryMode.iron;
            // The three-second wait covers the purchase's round trip, so the assertions below see
            // the server's final state.
            string shown = run.Do("tap btn_Buy", "wait 3", "show");
            // The balance starts at 500, which is what the refund test below sees restored. The
            // paid crate costs 300 of currency "01", so 500 - 300 = 200.
            Assert.Equal(200, PlayFabServer.LoggedIn.Currency["01"]);
            Assert.Contains("pnl_NewWeapon/CategoryText: Acog", shown);
            // The achievement counter for Acog weapons shows the drawn weapon was counted, even
            // though the player's last chosen category was iron.
            Assert.Contains("\"Sblocca_X_Armi_acog\":\"1\"", AchivementChecker.instance.getAchievementStatsString());
            string after = Weapons(PlayFabServer.LoggedIn.Data["playerweapon"]);
            Assert.NotEqual(before, after);
            // The server's saved record must equal the game's own serialised weapon list, so the
            // two sides agree after the draw.
            Assert.Equal(Weapons(DataManager.Instance.getWeapondataString()), after);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ACrateTheServerRefusesIsRefunded()
        {
            Run run = InCrateShop();
            // An empty array leaves the server with no crate to draw from, so the purchase is
            // refused.
            PlayFabServer.SetTitleData("Crate", "[]");
            string shown = run.Do("tap btn_Buy", "wait 3", "show");
            Assert.Contains("pnl_GenericPopUp/Title: " + LocalizedString.GetText("lbl_ho_tutto"), shown);
            // The refund must show on both sides: the player's local balance and the server's
            // currency are both back at 500.
            Assert.Equal(500, PlayerData.Instance.curr1);
            Assert.Equal(500, PlayFabServer.LoggedIn.Currency["01"]);
            // Only the starting weapon remains, so nothing from the refused crate was added.
            Assert.Single(DataManager.Instance.PlayerWaponDataList);
        }

        [Fact]
        public void EachPaidCrateRetriesAMissingAnswerBeforeRefunding()
        {
            Run run = InCrateShop();
            // The next five calls to CrateCloud fail with 503. The purchase gives up and refunds,
            // so the balance ends at 500.
            PlayFabServer.FailNext(5, 503, PlayFabErrorCode.ServiceUnavailable, "CrateCloud");
            run.Do("tap btn_Buy", "wait 3");
            Assert.Equal(500, PlayFabServer.LoggedIn.Currency["01"]);
            // This time only one call fails, and the purchase still goes through (500 - 300 =
            // 200). So a failed answer is retried at least once, and the game gives up within five
            // failures.
            PlayFabServer.FailNext(1, 503, PlayFabErrorCode.ServiceUnavailable, "CrateCloud");
            run.Do("tap btn_Buy", "wait 3");
            Assert.Equal(200, PlayFabServer.LoggedIn.Currency["01"]);
        }

        [Fact]
        public void FreeCratesOpenedTogetherAllReachTheirEndAndTheMainMenu()
        {
            Run run = new Run();
            // Every crate is a free one, as the daily wheel's crate opens them.
            PlayFabServer.SetTitleData("Crate", PlayFabServer.TitleData["Crate"].Replace("\"showinmenu\":\"1\"", "\"showinmenu\":\"0\""));
            TutorialManager.completeTutorial();
            // The true argument opens the crates as free ones. The three-second wait lets every
            // crate's opening run to its end.
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "click MainMenuManager.openCratesMenu true", "wait 3");
            Assert.Empty(Engine.Exceptions);
            // After all the crates close, the main menu panel must be the one active.
            Assert.True(MainMenuManager.instance.pnl_MainMenu.activeSelf);
        }
    }
}
