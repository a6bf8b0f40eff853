/*
 * Checks what the guest login leads to under different server title data, device cultures and
 * screen densities. The fake server's settings, the current culture and Screen.dpi are static and
 * shared by every test. Each test that changes one of them restores it in a finally block.
 */
using System.Globalization;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void GuestLoginReachesTheMainMenuWithTheServersBalances()
        {
            Run run = new Run();
            // This is set after the Run is built but before the login. The account created at
            // login therefore starts with 750 coins.
            PlayFabServer.StartingCoins = 750;
            try
            {
                string shown = run.Do("show", "click StartMenuManager.onLoginGuestClick", "wait 5", "scene", "show");
                Assert.Contains("lblVersion: v: 0.1.1", shown);
                Assert.Contains("MainMenu", shown);
                Assert.Contains("lblCoin: 750", shown);
                Assert.Contains("lblBucks: " + PlayFabServer.StartingBucks, shown);
                Assert.Equal("Weap01_Iron", PlayerData.ecquippedWeaponData.weaponData.id);
                Assert.Contains("playerweapon", PlayFabServer.LoggedIn.Data.Keys);
                Assert.Contains("achievement", PlayFabServer.LoggedIn.Data.Keys);
            }
            finally
            {
                PlayFabServer.StartingCoins = 500;
            }
        }

        [Fact]
        public void AClientOlderThanTheServersVersionGetsTheVersionPopUp()
        {
            Run run = new Run();
            // This version is newer than the client's own v: 0.1.1. Login therefore stops on the
            // start menu with the version popup, and the database is never loaded.
            PlayFabServer.SetTitleData("ClientVersion", "{\"android\":\"0.2.0\"}");
            string shown = run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "scene", "show");
            Assert.Contains("StartMenu", shown);
            Assert.Contains("title: " + LocalizedString.GetText("lbl_title_error_version"), shown);
            Assert.False(DataManager.Instance.isDatabaseLoaded);
        }

        [Fact]
        public void ADeviceWithADecimalCommaReadsTheTitleDatasDecimals()
        {
            Run run = new Run();
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Italian formatting uses a comma as the decimal separator. Reading the title data's
            // decimals with the current culture would misread 2.5 and -0.2.
            CultureInfo.CurrentCulture = new CultureInfo("it-IT");
            try
            {
                run.Do("click StartMenuManager.onLoginGuestClick", "wait 5");
                Assert.Equal(2.5f, WeaponZoomData.objectList["ZoomWeapon2_02"].value);
                Assert.Equal(-0.2f, TrajectorySpeedData.objectList["Traj01"][1]);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ALandscapeScreenOfUnknownDpiGetsTheTabletLayout()
        {
            Screen.dpi = 0;
            try
            {
                new Run().Do("wait 0.1");
                // A dpi of 0 counts as unknown. The scale is compared to three decimal places.
                Assert.Equal(0.9f, Object.FindObjectOfType<StartMenuManager>().loginContainer.transform.localScale.x, 3);
            }
            finally
            {
                Screen.dpi = 320f;
            }
        }
    }
}
