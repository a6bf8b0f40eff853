/*
 * Runs training from the weapon chooser: trying a weapon, the scope's sway, and refusing a broken
 * weapon. AtTheChooser starts a fresh server for one device, logs in, marks the tutorial done and
 * opens the training chooser.
 */
using System.Linq;
using Heyzap;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TrainingTests
    {
        // A player past the tutorial on the weapon chooser of training.
        static Run AtTheChooser()
        {
            Run run = new Run("training-device");
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            TutorialManager.completeTutorial();
            run.Do("click MainPanelHandler.OnTrainingClick", "wait 1");
            return run;
        }

        [Fact]
        public void TryingAWeaponShootsAloneInItsCategorysTrainingAndComesBackWithTheWalletUnchanged()
        {
            Run run = AtTheChooser();
            // Pressing the Acog row's state button starts that weapon's training straight away.
            // The Iron stays equipped throughout.
            Object.FindObjectsOfType<Weapon_shop_Table>().First(r => r.weaponData.id == "Weap03_Acog").btn_state.OnClick();
            string shown = run.Do("wait 4", "scene");
            Assert.Contains("Scenario01", shown);
            Assert.Equal("ScenarioTrainAcog", DataManager.Instance.CurrentScenarioData.id);
            Assert.Equal("TRAINING", DataManager.Instance.CurrentOpponentData.name);
            int turns = 0;
            // The loop polls at most 100 times and waits half a second whenever the game is not in
            // play or cannot shoot. Otherwise every turn must be the player's, fired with the
            // Acog.
            for (int i = 0; i < 100 && GameManager.gamestate != GameState.ended; i++)
            {
                if (GameManager.gamestate != GameState.play || !GameManager.Instance.canShoot)
                {
                    run.Do("wait 0.5");
                    continue;
                }
                Assert.True(GameManager.Instance.playerTurn);
                Assert.Equal("Weap03_Acog", WeaponManager.Instance.playerWeapon.weaponId);
                run.Do("click GameUiManager.onShootClick", "wait 1");
                turns++;
            }
            // The counted shots must cover every turn of the match, so the opponent never takes a
            // turn.
            Assert.Equal(GameManager.Instance.TotalTurn, turns);
            Assert.Contains("endTraining/tr_Score: 0", run.Do("wait 1", "show"));
            shown = run.Do("wait 4", "scene", "show");
            Assert.Contains("MainMenu", shown);
            Assert.Contains("pnl_Choose_Weapon/", shown);
            // Exactly one interstitial is shown on the way in and one on the way out, in that
            // order.
            Assert.Equal(new[] { "interstitial:training_in", "interstitial:training_out" }, HeyzapAds.Shown);
            // Training spends neither currency and leaves the Iron equipped.
            Assert.Equal(PlayFabServer.StartingCoins, PlayFabServer.LoggedIn.Currency["01"]);
            Assert.Equal(PlayFabServer.StartingBucks, PlayFabServer.LoggedIn.Currency["02"]);
            Assert.Equal("Weap01_Iron", PlayerData.Instance.ecquippedWeaponId);
            Assert.Empty(Engine.Exceptions);
        }

        // A zoomed weapon's scope sways with the breathing value around the angle it started at.
        [Fact]
        public void TheScopeSwaysAroundItsStartAngle()
        {
            Run run = AtTheChooser();
            Object.FindObjectsOfType<Weapon_shop_Table>().First(r => r.weaponData.id == "Weap03_Acog").btn_state.OnClick();
            run.Do("wait 4");
            // Waits at most 60 half-second polls for the first moment a shot can be taken.
            for (int i = 0; i < 60 && !(GameManager.gamestate == GameState.play && GameManager.Instance.canShoot); i++)
            {
                run.Do("wait 0.5");
            }
            Transform scope = WeaponManager.Instance.Gun.transform.Find("scope");
            Assert.True(scope.gameObject.activeInHierarchy);
            float start = scope.localEulerAngles.x;
            // With respiro at 100, every quarter-second sample over four seconds must stay within
            // 0.11 degrees of the start.
            WeaponManager.Instance.respiro = 100;
            for (int i = 0; i < 16; i++)
            {
                run.Do("wait 0.25");
                // DeltaAngle takes the shortest signed difference. A start of 359.95 and a reading
                // of 0.05 therefore count as 0.1 degrees apart, not 359.9.
                Assert.InRange(Mathf.DeltaAngle(start, scope.localEulerAngles.x), -0.11f, 0.11f);
            }
        }

        [Fact]
        public void ABrokenWeaponAsksForARepairInsteadOfStarting()
        {
            Run run = AtTheChooser();
            // The equipped Iron, with its maintenance at 0, is broken. The next button must show
            // the popup instead of loading Scenario01.
            PlayerData.ecquippedWeaponData.maintenance = 0;
            string shown = run.Do("click ChooseWeaponHandler.nextBtn", "wait 2", "scene", "show");
            Assert.DoesNotContain("Scenario01", shown);
            Assert.Contains("pnl_GenericPopUp/Text: " + LocalizedString.GetText("lbl_allert_weapon_broken_text"), shown);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
