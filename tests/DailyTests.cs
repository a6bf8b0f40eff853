/*
 * Covers the daily wheel, the free-coin claim and the rewarded-video cooldown, each across more
 * than one game on the same device. A Run given a device id and freshServer: false keeps the
 * server's account from the earlier Run. So a first Run can create the guest account, title data
 * can then be edited, and a second Run logs in again to see the effect. The assertions read both
 * the shown panels and the server's currency and statistics.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Heyzap;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DailyTests
    {
        [Fact]
        public void TheFirstLoginOfTheDayOpensTheWheelWhoseSpinPaysTheServersDraw()
        {
            // This run only creates the guest account for this device id. The wheel is checked on
            // the next login, which keeps that account.
            new Run("daily-device-1").Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            // Every slot of the first spin's row is Bonus02 (5 bucks), so the draw is known.
            PlayFabServer.SetTitleData("DailyBonus_extra", "[{\"numerospin\":\"1\"" + string.Concat(Enumerable.Range(1, 8).Select(i => ",\"bonus0" + i + "_id\":\"Bonus02\"")) + "}]");
            Run run = new Run("daily-device-1", freshServer: false);
            TutorialManager.completeTutorial();
            string wheel = run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "show");
            // The wheel panel shows the first slot's amount, 5, before the spin.
            Assert.Contains("pnl_Dayli/Rew01Text: 5", wheel);

            // The ten-second wait covers the wheel's spin. The panel is shown before ProceddClick
            // closes it, so the reward label can still be read.
            string reward = run.Do("click DailyHandler.startWeelClick", "wait 10", "show", "click DailyHandler.ProceddClick", "wait 4");
            Assert.Contains("pnl_Dayli/lblHolder01/lblReward: +5", reward);
            // The server pays the draw: 15 means currency "02" started at 10 and gained the 5 from
            // Bonus02.
            Assert.Equal(15, PlayFabServer.LoggedIn.Currency["02"]);
            // The spin is also counted in the server's NumberOfspin statistic.
            Assert.Equal(1, PlayFabServer.LoggedIn.Statistics["NumberOfspin"]);
            Assert.False(MainMenuManager.instance.pnl_Dayli.activeSelf);
            // Only exceptions whose stack trace mentions Daily fail this test; other exceptions
            // are allowed.
            Assert.DoesNotContain(Engine.Exceptions, e => e.StackTrace.Contains("Daily"));

            // A third login on the same day must not open the wheel again.
            new Run("daily-device-1", freshServer: false).Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            Assert.False(MainMenuManager.instance.pnl_Dayli.activeSelf);
        }

        [Fact]
        public void FreeCoinsPayOnceThenShowTheTimeLeftUntilTheServersWaitIsOver()
        {
            Run run = ShopTests.PastTheTutorial("free-device-1");
            // The expected balance is taken before claiming: the current balance plus the
            // configured free-coin quantity.
            int coins = PlayFabServer.LoggedIn.Currency["01"] + FreeCoins.freeCoin.quantity;
            Assert.Contains("pnl_Free_Coin/lblFreeCoinTimeLbl: Collect", run.Do("click MainPanelHandler.OnFreeCoinClick", "wait 1", "show"));
            // The claim button is tapped twice, but the assertion below shows the coins were paid
            // only once.
            run.Do("click FreeCoinHandler.FreeCoinBtn", "wait 1", "click FreeCoinHandler.FreeCoinBtn", "wait 1");
            Assert.Equal(coins, PlayFabServer.LoggedIn.Currency["01"]);
            // Closing the coins' pop-up asks a player not yet registered for push notifications.
            Assert.Contains("pnl_PushPopUp/lblTitle: " + LocalizedString.GetText("lbl_push1_title"), run.Do("click PopUpCURHandler.OnCloseBtn", "show"));

            // The next game asks the server how long is left since that claim: an hour now.
            PlayFabServer.SetTitleData("FreeCoins", "[{\"quantity\":\"200\",\"time\":\"3600\"}]");
            // The new game asks the server again. Because the claim was made a moment ago, an
            // hour's wait has fewer than 3600 seconds left and shows as 59 whole minutes.
            string shown = new Run("free-device-1", freshServer: false).Do("click StartMenuManager.onLoginGuestClick", "wait 5",
                "click MainPanelHandler.OnFreeCoinClick", "click FreeCoinHandler.FreeCoinBtn", "wait 1", "show");
            // Tapping the button while the wait is still running pays nothing.
            Assert.Equal(coins, PlayFabServer.LoggedIn.Currency["01"]);
            Assert.Contains("pnl_Free_Coin/lblFreeCoinTimeLbl: 59" + LocalizedString.GetText("lbl_tr_m"), shown);
        }

        [Fact]
        public void TheRewardedVideosCooldownOutlivesTheGame()
        {
            Run run = ShopTests.PastTheTutorial("video-device-1");
            int coins = PlayFabServer.LoggedIn.Currency["01"];
            // Tapping AdsBtn plays the rewarded video. The reward comes from the Ads_FreeCoins
            // entry of AdsData.
            run.Do("click MainPanelHandler.OnFreeCoinClick", "wait 1", "tap AdsBtn", "wait 1");
            Assert.Equal(coins + AdsData.objectList["Ads_FreeCoins"].reward, PlayFabServer.LoggedIn.Currency["01"]);
            // HeyzapAds.Shown records the placement that was played, here the incentivized
            // free_coins one.
            Assert.Contains("incentivized:free_coins", HeyzapAds.Shown);

            // The next game on the same device still has AdsBtn hidden, so the cooldown was kept
            // outside the game session.
            new Run("video-device-1", freshServer: false).Do("click StartMenuManager.onLoginGuestClick", "wait 5", "click MainPanelHandler.OnFreeCoinClick", "wait 1");
            Assert.False(MainMenuManager.instance.pnl_Free_Coin.GetComponent<FreeCoinHandler>().AdsBtn.activeSelf);
        }

        [Fact]
        public void VideosWatchedBeforeThePopUpIsReopenedCountTowardsTheCooldown()
        {
            new Run("video-device-2").Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            // Two videos make a sequence here.
            PlayFabServer.SetTitleData("Ads", Regex.Replace(PlayFabServer.TitleData["Ads"], "(Ads_FreeCoins[^}]*\"sequence\": ?\")1", "${1}2"));
            Run run = new Run("video-device-2", freshServer: false);
            TutorialManager.completeTutorial();
            // The first video is watched, the pop-up is closed and reopened, and then the second
            // video is watched.
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "click MainPanelHandler.OnFreeCoinClick", "wait 1", "tap AdsBtn", "wait 1",
                "click FreeCoinHandler.CloseBtn", "click MainPanelHandler.OnFreeCoinClick", "wait 1", "tap AdsBtn", "wait 1");
            // Both videos count towards one sequence of 2, and the button hides once that sequence
            // is complete.
            Assert.Equal(2, AdsData.objectList["Ads_FreeCoins"].sequence);
            Assert.False(MainMenuManager.instance.pnl_Free_Coin.GetComponent<FreeCoinHandler>().AdsBtn.activeSelf);
        }
    }
}
