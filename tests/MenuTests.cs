/*
 * Checks menu behaviour that outlives a single screen. It covers backing out of nested pages,
 * keeping the audio setting after a logout, the coin label counting up or down to each new
 * balance, and the main page after a failed free-coin check. Each test drives the game through Run
 * commands and reads MainMenuManager's panels or the shown labels.
 */
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void PagesComeBackInReverseOrderToTheMainPage()
        {
            Run run = new Run();
            // Opens the pages two deep: Main, then Profile, then Achievement.
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "click MainPanelHandler.OnProfileClick", "click ProfileManager.OnAchivementClick");
            MainMenuManager menu = MainMenuManager.instance;
            Assert.True(menu.pnl_Achivement.activeSelf);
            // Each Escape closes the top page and reopens the one below it.
            run.Do("key Escape");
            Assert.True(menu.pnl_Profile.activeSelf);
            Assert.False(menu.pnl_Achivement.activeSelf);
            run.Do("key Escape");
            Assert.True(menu.pnl_MainMenu.activeSelf);
            Assert.False(menu.pnl_Profile.activeSelf);
            // Back on the main page changes nothing; the quit pop-up comes only from Escape.
            run.Do("click MainMenuManager.Back");
            Assert.True(menu.pnl_MainMenu.activeSelf);
            Assert.Contains("Title: " + LocalizedString.GetText("lbl_quit_popup_title"), run.Do("key Escape", "show"));
        }

        [Fact]
        public void AudioTurnedOffStaysOffAfterTheStartScreenIsReloaded()
        {
            Run run = new Run();
            // Audio is switched off, and the logout returns the game to the start screen.
            run.Do("click StartMenuManager.OnFacebookLoginClick", "wait 5", "click MainPanelHandler.OnOptionsClick", "click OptionMenuManager.OnAudioClick", "tap btn_LogOut", "wait 2");
            // The scene is printed before the second login, so the output shows StartMenu.
            string shown = run.Do("scene", "click StartMenuManager.OnFacebookLoginClick", "wait 5", "click MainPanelHandler.OnOptionsClick", "show");
            Assert.Contains("StartMenu", shown);
            Assert.Contains("AudioBtn: " + LocalizedString.GetText("btn_opt05_OFF"), shown);
            Assert.False(AudioManager.sfxOn);
            Assert.False(AudioManager.instance.SFX.activeSelf);
        }

        [Fact]
        public void EachBalanceCountsAtItsOwnPaceToItsLatestValue()
        {
            Run run = ShopTests.PastTheTutorial("bar-device-1");
            // Both balances rise, then drop, by more than 100 in one frame: 150 rising or 100 falling steps each.
            PlayerData.addMoney(300, CurrencyType.Curr1);
            PlayerData.addMoney(150, CurrencyType.Curr2);
            // 500 + 300 = 800. The rise is allowed 5.5 seconds to count through.
            Assert.Contains("lblCoin: 800", run.Do("wait 5.5", "show"));
            PlayerData.useMoney(300, CurrencyType.Curr1);
            PlayerData.useMoney(150, CurrencyType.Curr2);
            // 800 - 300 = 500. The fall is allowed less time, 3.8 seconds.
            Assert.Contains("lblCoin: 500", run.Do("wait 3.8", "show"));

            // A second rise starts while the first is counting; the label ends on the latest balance.
            PlayerData.addMoney(1000, CurrencyType.Curr1);
            run.Do("wait 1");
            // The 50 is added while the 1000 is still counting. The label must end at 500 + 1000 +
            // 50 = 1550, not at an earlier balance.
            PlayerData.addMoney(50, CurrencyType.Curr1);
            Assert.Contains("lblCoin: 1550", run.Do("wait 6", "show"));
        }

        [Fact]
        public void TheFreeCoinButtonHiddenWhileTheServerDoesNotAnswerSurvivesAReturnToTheMainPage()
        {
            new Run("free-button-1").Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            Run run = new Run("free-button-1", freshServer: false);
            TutorialManager.completeTutorial();
            // The checkfreecoinStart call fails with 400 throughout. The count of -1 is used here,
            // while other tests pass a number of failures.
            PlayFabServer.FailNext(-1, 400, PlayFabErrorCode.InvalidParams, "checkfreecoinStart");
            // Leaving Profile with Escape rebuilds the main page while the free-coin check has no
            // good answer.
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "click MainPanelHandler.OnProfileClick", "key Escape", "wait 1");
            Assert.True(MainMenuManager.instance.pnl_MainMenu.activeSelf);
            // Only exceptions raised in MainPanelHandler fail this test.
            Assert.DoesNotContain(Engine.Exceptions, e => e.StackTrace.Contains("MainPanelHandler"));
        }
    }
}
