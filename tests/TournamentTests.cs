/*
 * Exercises tournament scoring, rankings, prize zones, saved tournament data and the countdown
 * against the shared fake server. Player logs in twice without a fresh server, so accounts pile up
 * across tests. Tests that need a known leaderboard call PlayFabServer.Reset first. The server
 * clock and the culture are restored in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PlayFab;
using Xunit;

namespace Tests
{
    public class TournamentTests
    {
        // A returning player past the tutorial, on the main menu.
        static Run Player(string device)
        {
            new Run(device, false).Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            TutorialManager.completeTutorial();
            Run run = new Run(device, false);
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            return run;
        }

        [Fact]
        public void PointsAreRankedAndTheFinishedTournamentsPrizeIsPaidOnce()
        {
            PlayFabServer.Reset();
            try
            {
                Player("tournament-b").Do("click TournamentManager.saveTournamentStats 100", "wait 1");
                Run a = Player("tournament-a");
                string name = PlayerData.Instance.name;
                // Player a scores 300 against b's 100, so a heads the ranking as row 0000.
                string shown = a.Do("click TournamentManager.saveTournamentStats 300", "wait 1", "click MainPanelHandler.OnTournamentClick", "wait 3", "show");
                Assert.Contains("_Grid/0000/lblPlayerName: " + name, shown);
                Assert.Contains("_Grid/0000/lblPlayerScore: 300", shown);
                Assert.Contains("_Grid/0001/lblPlayerScore: 100", shown);

                // This moves the server clock forward by 24 so the tournament is finished. The
                // fresh Run on the same device then logs a in again, and a sees the prize popup.
                a.Do("set clock 24");
                a = new Run("tournament-a", false);
                shown = a.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "show");
                Assert.Contains("pnl_PopUp_Tournament/coinsReward: +2000", shown);
                Assert.Contains("pnl_PopUp_Tournament/bucksReward: +20", shown);
                a.Do("click TournamentPopUpHandler.ProceedBtn", "wait 3", "click MainPanelHandler.OnTournamentClick", "wait 3");
                shown = a.Do("tap btn_Back", "wait 1", "show");
                Assert.DoesNotContain("pnl_PopUp_Tournament", shown);
                // The popup is gone after proceeding and reopening the tournament, and the wallet
                // holds the prize just once.
                Assert.Contains("lblCoin: " + (PlayFabServer.StartingCoins + 2000), shown);
                Assert.Equal(PlayFabServer.StartingBucks + 20, PlayFabServer.LoggedIn.Currency["02"]);
            }
            finally
            {
                PlayFabServer.ClockOffset = TimeSpan.Zero;
            }
        }

        [Fact]
        public void ThePrizeZoneIsChosenByTheRankAmongTheLastTournamentsPlayers()
        {
            new Run("tournament-zone").Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            TournamentRewardZone premio = null;
            // The handler keeps the reward zone that each loadTournamentResults call reports.
            TournamentManager.OnLoadedTournemant += p => premio = p;
            // 20 players: zone 1 is rank 1, zone 2 ranks 2-4, zone 3 ranks 5-10, zone 4 ranks 11-20.
            int[] positions = { 0, 1, 4, 10, 19, 20 };
            // Positions are 0-based: 0 is rank 1, 4 is rank 5, and 20 is rank 21. Rank 21 is past
            // the last of the 20 players, so it gets no zone and a score of -1.
            string[] zones = { "Zone01", "Zone02", "Zone03", "Zone04", "Zone04", "none" };
            for (int i = 0; i < positions.Length; i++)
            {
                // playerDataStast is a JSON string nested inside the JSON, hence the escaped
                // quotes. Its LastPlayerDau of 20 sets the number of players the zones are cut
                // from.
                TournamentManager.Instance.loadTournamentResults("{\"currentTurnamentId\": 1, \"TournamentId\": 0, \"servertime\": 0, "
                    + "\"playerDataStast\": \"{\\\"statCurrent\\\": 0, \\\"LastPlayerDau\\\": 20}\", "
                    + "\"playerposition\": [{\"Position\": " + positions[i] + ", \"StatValue\": 50}]}");
                Assert.Equal(zones[i], premio.score == -1 ? "none" : premio.id);
            }
        }

        [Fact]
        public void DraggingARankingToAnEndLoadsTheNextPageThatWay()
        {
            PlayFabServer.Reset();
            Run run = Player("ranking-player");
            string tournament = TournamentData.TurnemtStatName + TournamentData.TournamentId.ToString("D3");
            PlayFabServer.LoggedIn.Statistics["globalChartPoint"] = 1;
            PlayFabServer.LoggedIn.Statistics[tournament] = 1;
            // Twenty-four accounts score from 100 down to 77 against the player's 1. That puts the
            // player last, at 0-based rank 24 of 25. Each account's statistics start as a copy of
            // the player's, with both scores overridden.
            for (int i = 0; i < 24; i++)
            {
                PlayFabServer.Accounts.Add(new PlayFabServer.Account
                {
                    PlayFabId = "RANKED" + i,
                    DisplayName = "Ranked " + i,
                    Statistics = new Dictionary<string, int>(PlayFabServer.LoggedIn.Statistics) { ["globalChartPoint"] = 100 - i, [tournament] = 100 - i }
                });
            }
            // The rows' ranks (0-based, as the rows are named), in the order they were added.
            Func<string, string> rows = shown => string.Join(" ", shown.Split('\n').Where(l => l.Contains("_Grid/") && l.Contains("/lblPlayerName")).Select(l => l.Split('/')[4]));
            // Row names are 0-based ranks padded to four digits; for example, rank 15 becomes
            // 0015.
            Func<int, int, string> ranks = (from, count) => string.Join(" ", Enumerable.Range(from, count).Select(r => r.ToString("D4")));
            // The tournament ranking opens on the ten rows ending at the player, ranks 15 to 24.
            // Dragging to the top adds the ten rows before them, ranks 5 to 14, after the rows
            // already listed.
            Assert.Equal(ranks(15, 10), rows(run.Do("click MainPanelHandler.OnTournamentClick", "wait 3", "show")));
            Assert.Equal(ranks(15, 10) + " " + ranks(5, 10), rows(run.Do("drag scrollBar 0", "wait 2", "show")));

            Assert.Equal(ranks(0, 10), rows(run.Do("click TournamentLeaderbordHandler.btnLeaderClick", "wait 3", "show")));
            // The global chart opens at the top. Each drag to the bottom adds ten more rows until
            // rank 24, the last, and a further drag adds nothing.
            Assert.Equal(ranks(0, 20), rows(run.Do("drag scrollBar 1", "wait 2", "show")));
            Assert.Equal(ranks(0, 25), rows(run.Do("drag scrollBar 1", "wait 2", "show")));
            Assert.Equal(ranks(0, 25), rows(run.Do("drag scrollBar 1", "wait 2", "show")));
        }

        [Fact]
        public void ThePlayersTournamentDataIsReadBackAsSaved()
        {
            Run run = Player("tournament-data");
            int id = TournamentData.StatCurrentPlayer, players = TournamentData.TournamentCurrentDAU;
            run.Do("click TournamentManager.SaveTournamentPlayerData", "wait 1");
            // Clearing both values to -1 ensures the load is what sets them. The DAU saved from
            // TournamentCurrentDAU comes back in LastPlayerDau.
            TournamentData.StatCurrentPlayer = TournamentData.LastPlayerDau = -1;
            run.Do("click TournamentManager.LoadTournamentPlayerData", "wait 1");
            Assert.Equal(id, TournamentData.StatCurrentPlayer);
            Assert.Equal(players, TournamentData.LastPlayerDau);
        }

        [Fact]
        public void ADayFirstDeviceCountsDownToTheServersTournamentEnd()
        {
            PlayFabServer.Reset();
            // The starting date reads as 5 January month-first but as 1 May day-first. The en-GB
            // culture set below is day-first, so the countdown matches only if the client reads
            // the date month-first.
            PlayFabServer.SetTitleData("TournamentData", "[{\"daumultiplier\": \"1\", \"durata\": \"86400\", \"startingdate\": \"01/05/2026 02:00:00 AM\", \"maxusedstats\": \"5\"}]");
            new Run("tournament-culture", false).Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            TutorialManager.completeTutorial();
            Run run = new Run("tournament-culture", false);
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                run.Do("click StartMenuManager.onLoginGuestClick", "wait 5");
                // This is the number of seconds left in the current 86400-second round. For
                // example, 30 hours after the start, 21600 seconds of the round have passed and
                // 64800 remain.
                double left = 86400 - (PlayFabServer.Now - new DateTime(2026, 1, 5, 2, 0, 0)).TotalSeconds % 86400;
                Assert.InRange(TimerManager.instance.getDuration("tournamentTimer"), left - 10, left + 2);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
