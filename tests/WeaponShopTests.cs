/*
 * Tests the weapon shop's equipping, repairs and upgrades, checked both on screen and in the
 * weapon list the fake server saves. WithWeapons marks the tutorial done before logging in on a
 * fresh server, then grants each weapon through the new-weapon panel. OnServer reads one weapon
 * back from that saved list.
 */
using System.Linq;
using PlayFab;
using PlayFab.Json;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WeaponShopTests
    {
        // A player past the tutorial who has won the given weapons (the new-weapon panel, closed).
        static Run WithWeapons(params string[] ids)
        {
            Run run = new Run();
            TutorialManager.completeTutorial();
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            foreach (string id in ids)
            {
                run.Do("click MainMenuManager.gotoNewWeapon " + id, "tap pnl_NewWeapon/btn_Proceed");
            }
            return run;
        }

        static JsonObject OnServer(string id)
        {
            // The account's playerweapon data is a JSON object whose playerweapon array holds one
            // object per weapon. Single fails if the id is missing or listed twice.
            JsonArray saved = SimpleJson.DeserializeObject<JsonObject>(PlayFabServer.LoggedIn.Data["playerweapon"])["playerweapon"] as JsonArray;
            return saved.Cast<JsonObject>().Single(w => w["weaponId"] as string == id);
        }

        [Fact]
        public void AnEquippedWeaponIsSavedAndShownOnTheMainMenu()
        {
            Run run = WithWeapons("Weap03_Acog");
            string shop = run.Do("click WeaponButtonHandler.OnShopClick", "wait 1", "show");
            Assert.Equal(DataManager.Instance.WeaponDataList.Count, shop.Split('\n').Count(l => l.Contains("/lbl_Title: ")));
            Assert.Contains("lblbrokenCurent: " + LocalizedString.GetText("arma_state_02"), shop);
            // Tapping the state button equips the Acog. The main menu's weapon sprite shows this,
            // and so do the saved states: 4 for the Acog and 2 for the Iron.
            run.Do("tap btn_state", "wait 1");
            Assert.True(MainMenuManager.instance.pnl_MainMenu.activeSelf);
            Assert.Equal("weapon_acog_03", Object.FindObjectOfType<WeaponButtonHandler>().weapon.sprite2D.name);
            Assert.Equal("4", OnServer("Weap03_Acog")["state"]);
            Assert.Equal("2", OnServer("Weap01_Iron")["state"]);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ARepairIsPaidInTheWeaponsCurrencyOrNotAtAll()
        {
            // Fifty coins are too few for the coin-priced repair below.
            PlayFabServer.StartingCoins = 50;
            try
            {
                Run run = WithWeapons("Weap02_Iron", "Weap04_Acog");
                // Worn out as matches wear them.
                foreach (PlayerWeaponData worn in DataManager.Instance.PlayerWaponDataList.Values.Where(w => w.weaponId != "Weap01_Iron"))
                {
                    while (worn.maintenance > 0)
                    {
                        // Each call lowers maintenance, as a match would, and the loop stops at 0.
                        worn.damageWeapon();
                    }
                }
                // The first row's repair, for Weap02_Iron, costs coins the player lacks. The
                // no-currency popup opens, and neither the coins nor the maintenance change.
                run.Do("click WeaponButtonHandler.OnShopClick", "wait 1", "tap btn_state", "wait 1");
                Assert.True(MainMenuManager.instance.pnl_popUpNoCUR.activeSelf);
                Assert.Equal(50, PlayerData.Instance.curr1);
                Assert.Equal(0, DataManager.Instance.PlayerWaponDataList["Weap02_Iron"].maintenance);

                // The second row, the Acog, is repaired in bucks. Bucks drop to 5, coins stay at
                // 50, the saved maintenance becomes 50, and its pooled row's repair bar fills.
                run.Do("tap btn_state#2", "wait 1", "tap pnl_RepairWeapon/btn_Proceed", "wait 1");
                Assert.Equal(5, PlayFabServer.LoggedIn.Currency["02"]);
                Assert.Equal(50, PlayFabServer.LoggedIn.Currency["01"]);
                Assert.Equal("50", OnServer("Weap04_Acog")["maintenance"]);
                Weapon_shop_Table row = WeaponStorePool.weaponObjPool.Select(g => g.GetComponent<Weapon_shop_Table>()).Single(r => r.weaponData.id == "Weap04_Acog");
                Assert.Equal(1f, row.repairBar.fillAmount);
            }
            finally
            {
                PlayFabServer.StartingCoins = 500;
            }
        }

        [Fact]
        public void AnUpgradedEquippedWeaponStaysEquippedAndItsCappedStatShowsRed()
        {
            Run run = WithWeapons();
            // The first call opens the Reliability upgrade, which btn_Proceed confirms. The second
            // call reopens the panel so its bar can be read.
            MainMenuManager.instance.gotoUpGradeweapon("Weap01_Iron", "Reliability");
            run.Do("tap pnl_UpGradeWeapon/btn_Proceed");
            MainMenuManager.instance.gotoUpGradeweapon("Weap01_Iron", "Reliability");
            run.Do("wait 1");
            Assert.Equal(Weapon_shop_Table.State.lvlupCurrent, DataManager.Instance.PlayerWaponDataList["Weap01_Iron"].state);
            Assert.Equal("2", OnServer("Weap01_Iron")["reliabilityStep"]);
            Color bar = MainMenuManager.instance.pnl_UpGradeWeapon.GetComponent<UpgradeWeaponHandler>().weaponPrefab.GetComponent<Weapon_shop_Table>().brb_Reliability.color;
            // The weapon stays lvlupCurrent, still equipped, and a green channel of 0 gives the
            // red bar of the capped stat.
            Assert.Equal(0f, bar.g);
        }
    }
}
