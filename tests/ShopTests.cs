/*
 * Drives the coin and bucks stores through scripted Run commands and checks both the text dump of
 * the screen and the fake server's balances. Each test logs in a returning player under its own
 * device name, so the tests' accounts do not share balances.
 */
using Billing;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        // An existing player past the tutorial, logged in (a new account starts in tutorial 1).
        internal static Run PastTheTutorial(string device)
        {
            // A first login on a fresh server creates the guest account. The second Run keeps that
            // server, so completing the tutorial between the two logins applies to the account
            // that already exists.
            new Run(device).Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            Run run = new Run(device, freshServer: false);
            TutorialManager.completeTutorial();
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            return run;
        }

        [Fact]
        public void ACoinPackTradesItsPriceInBucksForItsCoinsAndADearerOneAsksForBucks()
        {
            Run run = PastTheTutorial("shop-device-1");
            string shop = run.Do("click MainMenuManager.gotoCoinStore", "show");
            Assert.Contains("_Grid/btn_Coin_Store_1/lblPrice: 10", shop);
            Assert.Contains("_Grid/btn_Coin_Store_2/lblAmmount: 1100", shop);
            Assert.Contains("_Grid/btn_Coin_Store_2/Sconto/lblSconto: +10%", shop);

            // The starting bucks equal pack 1's price of 10, so they fall to 0. The tap on the
            // dearer pack 2 can then only open the no-currency popup, and the balances stay where
            // pack 1 left them.
            string shown = run.Do("tap btn_Coin_Store_1", "wait 1", "tap btn_Coin_Store_2", "wait 1", "show");
            Assert.Equal(0, PlayFabServer.LoggedIn.Currency["02"]);
            Assert.Equal(1000, PlayFabServer.LoggedIn.Currency["01"]);
            Assert.Equal(1000, PlayerData.Instance.curr1);
            Assert.Contains("pnl_popUpNoCUR/lblMessage: " + LocalizedString.GetText("btn_NoCur2"), shown);
            // An exception thrown anywhere along the store or no-currency popup paths would fail
            // the test here.
            Assert.DoesNotContain(Engine.Exceptions, e => e.StackTrace.Contains("Store") || e.StackTrace.Contains("Shop") || e.StackTrace.Contains("NoCurrency"));
        }

        [Fact]
        public void TheCoinsBurstDrawsJustInFrontOfTheTopBar()
        {
            Run run = PastTheTutorial("shop-device-3");
            run.Do("click MainMenuManager.gotoCoinStore", "tap btn_Coin_Store_1", "wait 0.5");
            Assert.Equal(3001, GameObject.Find("coinParticle").GetComponent<MeshRenderer>().material.renderQueue);
        }

        [Fact]
        public void BucksArriveOnlyForAPaidPurchaseTheServerValidated()
        {
            Run run = PastTheTutorial("shop-device-2");
            run.Do("click MainMenuManager.gotoBucksStore", "tap btn_Bucks_Store_1", "wait 1");
            // Without a paid purchase the bucks stay at 10, and the loading panel must not be left
            // open.
            Assert.False(MainMenuManager.instance.pnl_Loading.activeSelf);
            Assert.Equal(10, PlayFabServer.LoggedIn.Currency["02"]);

            BillingService.Paid = true;
            run.Do("tap btn_Bucks_Store_1", "wait 1");
            Assert.Equal(60, PlayFabServer.LoggedIn.Currency["02"]);
            Assert.Equal(60, PlayerData.Instance.curr2);
            // The paid purchase adds 50 bucks once the server validates it, and no purchase is
            // left unconsumed afterwards.
            Assert.Empty(BillingService.Unconsumed);
            Assert.False(MainMenuManager.instance.pnl_Loading.activeSelf);
        }
    }
}
