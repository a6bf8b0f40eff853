/*
 * Plays both tutorial matches as a new player and checks the tutorial state the server keeps for
 * the account. ShootToTheEnd fires a given number of aimed shots, only on the player's turns when
 * a shot is allowed. It polls every half second for at most 60 rounds or until the match ends.
 */
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        // Paints the targets' art (a blank placeholder here) in the centre zone's red, then shoots at the centre on each of the player's turns.
        static void ShootToTheEnd(Run run, int shots)
        {
            Run.PaintTargets(Color.red);
            for (int i = 0; i < 60 && shots > 0 && GameManager.gamestate != GameState.ended; i++)
            {
                if (GameManager.gamestate == GameState.play && GameManager.Instance.canShoot && GameManager.Instance.playerTurn)
                {
                    Run.Aim();
                    run.Do("wait 0.3", "click GameUiManager.onShootClick");
                    shots--;
                }
                run.Do("wait 0.5");
            }
        }

        [Fact]
        public void ANewPlayerIsLedThroughBothTutorialMatchesToTheMainMenuAndKeepsItDone()
        {
            Run run = new Run("tutorial-device");
            // A new account starts in tutorial 1. Picking the Iron and starting enters that match,
            // and a single shot ends it.
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "tap btn_Iron", "wait 3", "tap btnStart", "wait 1");
            Assert.Equal(GameMode.tutorial1, GameManager.gameMode);
            ShootToTheEnd(run, 1);
            string shown = run.Do("wait 3", "tap btnNext", "wait 1", "scene", "show");
            Assert.Contains("MainMenu", shown);
            Assert.Contains("pnl_ShowOpponent/lbl_OpponentName: Guest-012345678901", shown);
            // The state only moves forward: tut2 after the first match, tut3 after the second, and
            // noTut after the last step.
            Assert.Equal(tutorialState.tut2, TutorialManager.state);

            // The opponent is the title's tutorial replay, three hits of 7 recorded on targets painted in the fourth zone's yellow.
            run.Do("wait 5");
            Assert.True(GameManager.useReplay);
            ShootToTheEnd(run, 3);
            shown = run.Do("wait 12", "show", "tap btnNoAds", "wait 8", "scene");
            // Three recorded hits of 7 give the opponent 21.
            Assert.Contains("lblOpponentScore: 21", shown);
            Assert.Contains("lblResults: " + LocalizedString.GetText("lbl_end_Win"), shown);
            Assert.Contains("MainMenu", shown);
            Assert.Equal(tutorialState.tut3, TutorialManager.state);
            Assert.True(LoadAssetBundles.LoadedAsset);

            run.Do("tap btn_EndTutorial", "wait 1");
            Assert.Equal(tutorialState.noTut, TutorialManager.state);
            Assert.Equal(AchievementState.unlocked, AchievementData.objectList["Ach029"].state);
            Assert.Empty(Engine.Exceptions);
            // A fresh Run on the same device keeps the server and logs in again. The finished
            // tutorial is read back from the saved account.
            new Run("tutorial-device", false).Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            Assert.Equal(tutorialState.noTut, TutorialManager.state);
        }

        [Fact]
        public void WithTheServerSkippingTutorialTwoTheFirstMatchLeadsStraightToTheLastStep()
        {
            Run run = new Run("tutorial-skip-device");
            // The title data is set before the login. With this value, the end of the first match
            // skips tutorial 2.
            PlayFabServer.SetTitleData("TutorialConfig", "{\"android\":2}");
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "tap btn_Iron", "wait 3", "tap btnStart", "wait 1");
            ShootToTheEnd(run, 1);
            // The scene list is compared whole, so MainMenu must be the only scene loaded and no
            // second tutorial match starts.
            Assert.Equal("MainMenu\n", run.Do("wait 3", "tap btnNext", "wait 5", "scene"));
            Assert.Equal(tutorialState.tut3, TutorialManager.state);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
