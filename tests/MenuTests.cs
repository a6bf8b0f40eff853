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
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "click MainPanelHandler.OnProfileClick", "click ProfileManager.OnAchivementClick");
            MainMenuManager menu = MainMenuManager.instance;
            Assert.True(menu.pnl_Achivement.activeSelf);
            run.Do("key Escape");
            Assert.True(menu.pnl_Profile.activeSelf);
            Assert.False(menu.pnl_Achivement.activeSelf);
            run.Do("key Escape");
            Assert.True(menu.pnl_MainMenu.activeSelf);
            Assert.False(menu.pnl_Profile.activeSelf);
            run.Do("click MainMenuManager.Back");
            Assert.True(menu.pnl_MainMenu.activeSelf);
            Assert.Contains("Title: " + LocalizedString.GetText("lbl_quit_popup_title"), run.Do("key Escape", "show"));
        }

        [Fact]
        public void AudioTurnedOffStaysOffAfterTheStartScreenIsReloaded()
        {
            Run run = new Run();
            run.Do("click StartMenuManager.OnFacebookLoginClick", "wait 5", "click MainPanelHandler.OnOptionsClick", "click OptionMenuManager.OnAudioClick", "tap btn_LogOut", "wait 2");
            string shown = run.Do("scene", "click StartMenuManager.OnFacebookLoginClick", "wait 5", "click MainPanelHandler.OnOptionsClick", "show");
            Assert.Contains("StartMenu", shown);
            Assert.Contains("AudioBtn: " + LocalizedString.GetText("btn_opt05_OFF"), shown);
            Assert.False(AudioManager.sfxOn);
            Assert.False(AudioManager.instance.SFX.activeSelf);
        }
    }
}
