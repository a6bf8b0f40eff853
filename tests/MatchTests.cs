/*
 * Plays whole matches through the UI and checks the server's currency and statistics, the end
 * screen and the replay data. StartMatch logs in on fixed targets, PaintTargets sets which colour
 * zone each point of a target's face scores, and Shoot and PlayToTheEnd fire aimed shots turn by
 * turn. Several tests chain Runs on one server, so a later player meets the earlier player's
 * uploaded replay as the opponent. The last two tests pack a replay with parseTickList and unpack
 * it with parseLoadedReplay, checking rounding, culture and the SHA-1 field.
 */
using System.Collections.Generic;
using System.Globalization;
using Heyzap;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MatchTests
    {
        // The Farm scenario with fixed targets, so that an aimed shot lands where it is aimed.
        const string FixedTargets = "{\"targets\":[{\"type\":0,\"targetid\":\"Target01\",\"x\":\"0\",\"y\":\"0\",\"z\":\"20\",\"scalex\":\"2\",\"scaley\":\"2\"},"
            + "{\"type\":0,\"targetid\":\"Target01\",\"x\":\"1\",\"y\":\"0\",\"z\":\"25\",\"scalex\":\"2\",\"scaley\":\"2\"},"
            + "{\"type\":0,\"targetid\":\"Target01\",\"x\":\"-1\",\"y\":\"0\",\"z\":\"30\",\"scalex\":\"2\",\"scaley\":\"2\"}]}";

        // Logs in, leaves the tutorial, picks the iron category's first scenario and waits for the match to begin.
        static void StartMatch(Run run)
        {
            // The level's title data is set before login, so that the match loads these fixed
            // targets.
            PlayFabServer.SetTitleData("LevelIron01", FixedTargets);
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 6");
            TutorialManager.completeTutorial();
            // The eight-second wait covers loading the scenario scene until the match begins.
            run.Do("click MainPanelHandler.CategoryIronClick", "wait 1", "click ScenarioHandler.onBtnPlayClick", "wait 8");
        }

        // The targets' art (a blank placeholder here) painted: red centre (zone 1), yellow ring (zone 4), a transparent corner.
        static void PaintTargets()
        {
            // Run.PaintTargets returns the texture used as the targets' art; the loops then
            // repaint it pixel by pixel.
            Texture2D mask = Run.PaintTargets(Color.red);
            for (int x = 0; x < mask.width; x++)
            {
                for (int y = 0; y < mask.height; y++)
                {
                    // On a 4-pixel-wide mask, only x = 1 and x = 2 count as centre. Every edge
                    // pixel becomes the yellow ring.
                    bool centre = x > 0 && y > 0 && x < mask.width - 1 && y < mask.height - 1;
                    // The corner is tested first, so pixel (0, 0) is transparent even though it
                    // lies on the yellow edge.
                    mask.SetPixel(x, y, x == 0 && y == 0 ? Color.clear : centre ? Color.red : new Color(1f, 1f, 0f, 1f));
                }
            }
        }

        // Waits for the player's turn, aims at (u, v) of the target's face and fires.
        static void Shoot(Run run, float u, float v)
        {
            // Polls in half-second steps, at most 60 times (30 seconds), until it is the player's
            // turn in play. If the match has already ended, it returns without shooting.
            for (int i = 0; i < 60 && !(GameManager.gamestate == GameState.play && GameManager.Instance.playerTurn); i++)
            {
                if (GameManager.gamestate == GameState.ended)
                {
                    return;
                }
                run.Do("wait 0.5");
            }
            Run.Aim(u, v);
            // The 0.3-second wait comes between aiming and firing. The one-second wait after
            // firing lets the shot resolve before the next poll.
            run.Do("wait 0.3", "click GameUiManager.onShootClick", "wait 1");
        }

        static void PlayToTheEnd(Run run, string then = "wait 3")
        {
            // At most eight shots are fired, each at the centre of the face, and the loop stops as
            // soon as the match has ended.
            for (int i = 0; i < 8 && GameManager.gamestate != GameState.ended; i++)
            {
                Shoot(run, 0.5f, 0.5f);
            }
            run.Do(then);
        }

        [Fact]
        public void AMatchPaysTheFeeAndPrizeAndTheNextPlayerMeetsItsReplay()
        {
            Run first = new Run("match-a");
            StartMatch(first);
            // Starting the match takes a 50-coin fee: 500 becomes 450.
            Assert.Equal(450, PlayFabServer.LoggedIn.Currency["01"]);
            PaintTargets();
            PlayToTheEnd(first);
            string shown = first.Do("show", "click EndScreenManager.onNoAdsClick", "wait 4", "scene");
            Assert.Contains("lblResults: " + LocalizedString.GetText("lbl_end_Win"), shown);
            // All shots hit the painted targets, and the match total of 33 is what the next player
            // must equal.
            Assert.Contains("lblPlayerScore: 33", shown);
            Assert.Contains("MainMenu", shown);
            Assert.Empty(Engine.Exceptions);
            PlayFabServer.Account a = PlayFabServer.LoggedIn;
            // The win's prize is 100: 450 + 100 = 550, so the player is 50 up on the 500 they
            // started with. The win gives 50 XP.
            Assert.Equal(550, a.Currency["01"]);
            Assert.Equal(50, a.Statistics["xpPoint"]);
            Assert.Equal(1, a.Statistics["matchPlayed"]);
            Assert.Equal(1, a.Statistics["matchWon"]);

            // The second positional argument is freshServer, so this player joins the same server
            // and can be matched with the first player's replay.
            Run second = new Run("match-b", false);
            StartMatch(second);
            // The opponent is the first player, and the match plays that player's replay.
            Assert.Equal(a.DisplayName, DataManager.Instance.CurrentOpponentData.name);
            Assert.True(GameManager.useReplay);
            PaintTargets();
            PlayToTheEnd(second);
            // The same painting and aim give the same 33, so the match is a draw.
            Assert.Equal(33, GlobalVar.OPPONENTSCORE);
            shown = second.Do("show", "click EndScreenManager.onContinueClick", "wait 2", "scene");
            Assert.Contains("lblResults: " + LocalizedString.GetText("lbl_end_draw"), shown);
            Assert.Contains("MainMenu", shown);
            // The draw returns the fee: 500 → 450 → 500. It also gives 20 XP.
            Assert.Equal(500, PlayFabServer.LoggedIn.Currency["01"]);
            Assert.Equal(20, PlayFabServer.LoggedIn.Statistics["xpPoint"]);
            Assert.Empty(Engine.Exceptions);

            // A third player misses every shot and loses: the loss's XP is credited too.
            Run third = new Run("match-c", false);
            StartMatch(third);
            // A fully transparent paint makes every shot miss, so this player loses to the replay.
            Run.PaintTargets(Color.clear);
            PlayToTheEnd(third);
            shown = third.Do("show", "click EndScreenManager.onContinueClick", "wait 2", "scene");
            Assert.Contains("lblResults: " + LocalizedString.GetText("lbl_end_lose"), shown);
            // A loss still gives 10 XP.
            Assert.Equal(10, PlayFabServer.LoggedIn.Statistics["xpPoint"]);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AWinWithNoVideoToOfferCreditsItsXpWhichAtTheTopLevelIsKept()
        {
            // The top level is 9 (the title's last is 10), whose threshold is 1500 XP.
            new Run("match-top").Do("click StartMenuManager.onLoginGuestClick", "wait 6");
            // The statistics are edited on the server between runs, so the next login starts at
            // level 9 with 1480 XP.
            PlayFabServer.LoggedIn.Statistics["level"] = 9;
            PlayFabServer.LoggedIn.Statistics["xpPoint"] = 1480;
            Run run = new Run("match-top", false);
            StartMatch(run);
            // Resetting HeyzapAds leaves no video to offer on the end screen.
            HeyzapAds.Reset();
            PaintTargets();
            PlayToTheEnd(run);
            Assert.Contains("lblResults: " + LocalizedString.GetText("lbl_end_Win"), run.Do("wait 2", "show"));
            Assert.Equal(9, PlayFabServer.LoggedIn.Statistics["level"]);
            // The win gives 1480 + 50 = 1530, which passes the 1500 threshold, but the level stays
            // at 9 and the XP is kept.
            Assert.Equal(1530, PlayFabServer.LoggedIn.Statistics["xpPoint"]);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AContinueTappedAsTheEndScreenOpensStillCreditsThePrizeAndXp()
        {
            Run run = new Run("match-quick");
            StartMatch(run);
            HeyzapAds.Reset();
            PaintTargets();
            // The final wait is zero, and the loop polls every 0.1 seconds, up to 50 times, until
            // the end scene is current. Continue is then tapped as soon as that screen opens.
            PlayToTheEnd(run, "wait 0");
            for (int i = 0; i < 50 && !run.Do("wait 0.1", "scene").Contains("End"); i++)
            {
            }
            Assert.Contains("MainMenu", run.Do("click EndScreenManager.onContinueClick", "wait 2", "scene"));
            // The prize and the XP are still credited: 450 + 100 = 550, and 50 XP.
            Assert.Equal(550, PlayFabServer.LoggedIn.Currency["01"]);
            Assert.Equal(50, PlayFabServer.LoggedIn.Statistics["xpPoint"]);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AWinWhoseOfferedVideoFailsPaysThePrizeAndMovesOn()
        {
            Run run = new Run("match-video");
            StartMatch(run);
            // A video can be shown, but not the prize one.
            HeyzapAds.Reset();
            // Only the free_coins placement is fetched, so a video is available but not the prize
            // one that btnYesAds asks for.
            HZIncentivizedAd.Fetch("free_coins");
            PaintTargets();
            PlayToTheEnd(run);
            string shown = run.Do("tap btnYesAds", "wait 4", "scene");
            Assert.Contains("MainMenu", shown);
            Assert.Equal(550, PlayFabServer.LoggedIn.Currency["01"]);
            Assert.Equal(50, PlayFabServer.LoggedIn.Statistics["xpPoint"]);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ShootingScoresTheColourZoneOfTheTargetWhereTheShotLands()
        {
            Run run = new Run();
            StartMatch(run);
            PaintTargets();
            Shoot(run, 0.5f, 0.5f);
            // Each shot aims at a different point of the painted face, and the next line checks
            // each one's score.
            Shoot(run, 0.125f, 0.6f);
            Shoot(run, 0.125f, 0.125f);
            // The three shots score 10, 7 and 0, with hit values 2, 2 and 1.
            Assert.Equal(new float[] { 10, 7, 0 }, GameManager.Instance.ScorePlayerArray[0..3]);
            Assert.Equal(new[] { 2, 2, 1 }, GameManager.Instance.hitPlayerArray[0..3]);
            // Only the first shot counts as a perfect hit, and the first two count as target hits.
            Assert.Equal(1, PlayerData.Instance.perfectHit);
            Assert.Equal(2, PlayerData.Instance.targhetHit);
        }

        // A scenario scene built without its own camera and ambient music.
        [Fact]
        public void AScenarioWithoutItsOwnCameraOrAmbientMusicStillStartsTheMatch()
        {
            Run run = new Run();
            // The original scene builder is kept in a local variable. The replacement calls it,
            // which avoids calling itself through the dictionary entry it replaced.
            System.Action scenario = Engine.Scenes["Scenario01"];
            Engine.Scenes["Scenario01"] = () =>
            {
                scenario();
                // Both objects are destroyed right after the scene is built, so the match has to
                // start without them.
                Object.DestroyImmediate(GameObject.Find("ScenarioCamera"));
                Object.DestroyImmediate(GameObject.Find("scenario_ambient_music"));
            };
            StartMatch(run);
            Assert.Contains("Game", run.Do("scene"));
            Shoot(run, 0.5f, 0.5f);
            // A shot still registers a hit, so the match runs without the scenario's own camera.
            Assert.Equal(1, GameManager.Instance.hitPlayerArray[0]);
            Assert.Empty(Engine.Exceptions);
        }

        // The opponent's replay: each turn a weapon record without step fields (as an older version wrote it), then a timeout.
        [Fact]
        public void AnOpponentsTimedOutTurnsCountAsMissesAndItsWeaponRecordsNeedNoSteps()
        {
            Run first = new Run("replay-writer");
            first.Do("click StartMenuManager.onLoginGuestClick", "wait 6");
            // The replay is tagged with ScenarioIron01, the scenario that StartMatch later opens
            // for the second player.
            DataManager.Instance.CurrentScenarioData = DataManager.Instance.ScenarioDataList["ScenarioIron01"];
            PlayerWeaponData w = DataManager.Instance.PlayerWaponDataList[PlayerWeaponData.BaseWeaponId];
            // The weapon record carries the weapon's id fields and its maintenance as a string,
            // and no step fields.
            string weapon = PlayFab.SimpleJson.SerializeObject(new Dictionary<string, object> { { "weaponId", w.weaponId }, { "maintenance", "" + w.maintenance },
                { "precisionId", w.precisionId }, { "rangeId", w.rangeId }, { "zoomId", w.zoomId }, { "reliabilityId", w.reliabilityId } });
            ReplayManager recorder = new GameObject("replay").AddComponent<ReplayManager>();
            for (int turn = 0; turn < 10; turn++)
            {
                // Every turn is a type 2 tick carrying that weapon record, followed by a type 3
                // tick with id 1.
                recorder.currentReplayDictionary[turn] = new List<tickObject> { new tickObject { type = 2, value = weapon }, new tickObject { id = 1, type = 3 } };
            }
            // parseTickList fills the static PARAM_ fields, which the cloud call then sends as its
            // four parameters. recorder.onloadfile receives the answer.
            recorder.parseTickList();
            PlayfabManager.Instance.runCloudCode("WriteReplay", new { param1 = ReplayManager.PARAM_scenary, param2 = ReplayManager.PARAM_level,
                param3 = ReplayManager.PARAM_fileString, param4 = ReplayManager.PARAM_sha1 }, recorder.onloadfile);
            // The one-second wait lets the upload finish before the second player starts.
            first.Do("wait 1");

            Run second = new Run("replay-reader", false);
            StartMatch(second);
            Assert.True(GameManager.useReplay);
            PlayToTheEnd(second);
            Assert.Equal(GameState.ended, GameManager.gamestate);
            // Each of the opponent's first three turns gets the hit value 1, the same value the
            // 0-scoring shot gets in the shooting test.
            Assert.Equal(new[] { 1, 1, 1 }, GameManager.Instance.hitOpponentArray[0..3]);
            Assert.Empty(Engine.Exceptions);
        }

        // A replay recorded where the decimal mark is a comma plays where it is a dot, and the other way round.
        [Fact]
        public void AReplayPackedOnOneLocaleUnpacksOnAnother()
        {
            new Run();
            DataManager.Instance.CurrentScenarioData = new ScenarioData { id = "ScenarioIron01" };
            ReplayManager recorder = new GameObject("replay").AddComponent<ReplayManager>();
            recorder.currentReplayDictionary[0] = new List<tickObject> { new tickObject { type = 1, x = 1.5f, y = 359.25f, wind = -1.25f, score = 9.5f, time = 8.75f } };
            // it-IT writes the decimal mark as a comma, unlike the invariant culture.
            CultureInfo before = CultureInfo.CurrentCulture, comma = new CultureInfo("it-IT");
            try
            {
                // There are two passes: packed under the invariant culture and unpacked under
                // it-IT, then the other way round. Both must give back the same five numbers.
                foreach ((CultureInfo packed, CultureInfo unpacked) in new[] { (CultureInfo.InvariantCulture, comma), (comma, CultureInfo.InvariantCulture) })
                {
                    CultureInfo.CurrentCulture = packed;
                    recorder.parseTickList();
                    CultureInfo.CurrentCulture = unpacked;
                    ReplayManager.parseLoadedReplay(true, ReplayManager.PARAM_fileString);
                    tickObject tick = ReplayManager.LoadedReplayDictionary[0][0];
                    Assert.Equal(new[] { 1.5f, 359.25f, -1.25f, 9.5f, 8.75f }, new[] { tick.x, tick.y, tick.wind, tick.score, tick.time });
                }
            }
            finally
            {
                // The culture is always restored, so later tests do not run with a comma as the
                // decimal mark.
                CultureInfo.CurrentCulture = before;
            }
        }

        [Fact]
        public void AReplayPackedForUploadUnpacksToTheSameTicks()
        {
            new Run();
            DataManager.Instance.CurrentScenarioData = new ScenarioData { id = "ScenarioIron01" };
            ReplayManager recorder = new GameObject("replay").AddComponent<ReplayManager>();
            // The turn holds a weapon tick, a shot tick and a type 4 tick whose value is a
            // colon-separated string, to check each kind of tick survives packing.
            recorder.currentReplayDictionary[0] = new List<tickObject>
            {
                new tickObject { id = 0, type = 2, x = 1.234f, y = 358.5f, value = "{\"weaponId\":\"Weap01_Iron\"}", wind = -1.25f, time = 10 },
                new tickObject { id = 1, type = 1, x = 1.5f, y = 359.126f, z = 0.004f, time = 8.75f },
                new tickObject { id = 2, type = 4, value = "256.5:128.25:0.1:-0.2:19.5", score = 9.5f, time = 8.75f },
            };
            recorder.currentReplayDictionary[1] = new List<tickObject> { new tickObject { id = 0, type = 3, score = -1 } };
            // Packs the ticks into PARAM_fileString, then parses that same string back into
            // LoadedReplayDictionary.
            recorder.parseTickList();
            ReplayManager.parseLoadedReplay(true, ReplayManager.PARAM_fileString);

            Assert.True(ReplayManager.isReplayLoaded);
            // The level field is written as three digits.
            Assert.Equal("001", ReplayManager.PARAM_level);
            // PARAM_sha1 must be the lowercase hex SHA-1 of the UTF-8 bytes of the packed string.
            Assert.Equal(System.Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(ReplayManager.PARAM_fileString))).ToLowerInvariant(), ReplayManager.PARAM_sha1);
            List<tickObject> turn = ReplayManager.LoadedReplayDictionary[0];
            Assert.Equal(new[] { 2, 1, 4 }, turn.ConvertAll(t => t.type));
            // Packing rounds to two decimals: 1.234 becomes 1.23, and 359.126 below becomes
            // 359.13.
            Assert.Equal(1.23f, turn[0].x);
            Assert.Equal(-1.25f, turn[0].wind);
            // String values come back unchanged, including the JSON braces and quotes and the
            // colon-separated list.
            Assert.Equal("{\"weaponId\":\"Weap01_Iron\"}", turn[0].value);
            Assert.Equal(359.13f, turn[1].y);
            Assert.Equal("256.5:128.25:0.1:-0.2:19.5", turn[2].value);
            Assert.Equal(9.5f, turn[2].score);
            Assert.Equal(8.75f, turn[2].time);
            // The negative score of the second turn's timeout tick is kept as -1.
            Assert.Equal(-1f, ReplayManager.LoadedReplayDictionary[1][0].score);
        }
    }
}
