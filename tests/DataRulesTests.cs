using PlayFab;
using Xunit;

namespace Tests
{
    public class DataRulesTests
    {
        [Fact]
        public void UseMoneyChargesOnlyWhatTheWalletHolds()
        {
            Run run = new Run();
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            int coins = PlayerData.Instance.curr1;
            Assert.False(PlayerData.useMoney(coins + 1, CurrencyType.Curr1));
            Assert.Equal(coins, PlayerData.Instance.curr1);
            Assert.True(PlayerData.useMoney(coins, CurrencyType.Curr1));
            run.Do("wait 1");
            Assert.Equal(0, PlayerData.Instance.curr1);
            Assert.Equal(0, PlayFabServer.LoggedIn.Currency["01"]);
        }
    }
}
