// Stand-in for the title's CloudScript tournament functions on the PlayFab game server: the running tournament from the title data, its players' points, and the tournament and global rankings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using PlayFab.ClientModels;
using PlayFab.Json;

namespace PlayFab
{
    static class TournamentCloud
    {
#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Register()
        {
            PlayFabServer.CloudScript["loadTournamentStats"] = LoadTournamentStats;
            PlayFabServer.CloudScript["saveTournamentStats"] = SaveTournamentStats;
            PlayFabServer.CloudScript["resetDAU"] = ResetDau;
            PlayFabServer.CloudScript["updateTurnamentDAU"] = UpdateTurnamentDau;
            PlayFabServer.CloudScript["GetTournamentLeaderboard"] = GetTournamentLeaderboard;
            PlayFabServer.CloudScript["GetGlobalLeaderboard"] = GetGlobalLeaderboard;
        }

        // Tournaments run back to back from startingdate, durata seconds each, their ids cycling through
        // maxusedstats statistics "Tpoint_NNN". When a new one starts, its statistic is emptied for its new players.
        static int Current(CloudContext context)
        {
            JsonObject data = SimpleJson.DeserializeObject<JsonArray>(context.TitleData["TournamentData"])[0] as JsonObject;
            DateTime start = DateTime.Parse(data["startingdate"] as string, CultureInfo.InvariantCulture);
            int durata = int.Parse(data["durata"] as string, CultureInfo.InvariantCulture);
            int count = int.Parse(data["maxusedstats"] as string, CultureInfo.InvariantCulture);
            long number = (long)Math.Floor((PlayFabServer.Now - start).TotalSeconds / durata);
            string held;
            long last = PlayFabServer.InternalData.TryGetValue("TournamentNumber", out held) ? long.Parse(held, CultureInfo.InvariantCulture) : number;
            for (long n = Math.Max(last + 1, number - count + 1); n <= number; n++)
            {
                foreach (PlayFabServer.Account account in PlayFabServer.Accounts)
                {
                    account.Statistics.Remove(StatName((int)(n % count)));
                }
            }
            PlayFabServer.InternalData["TournamentNumber"] = Math.Max(last, number).ToString(CultureInfo.InvariantCulture);
            return (int)(number % count);
        }

        static string StatName(int id)
        {
            return "Tpoint_" + id.ToString("D3", CultureInfo.InvariantCulture);
        }

        // A tournament's players: those in its ranking.
        static int Players(int id)
        {
            return PlayFabServer.Accounts.Count(a => a.Statistics.ContainsKey(StatName(id)));
        }

        static long ServerTime()
        {
            return (long)(PlayFabServer.Now - DateTime.UnixEpoch).TotalMilliseconds;
        }

        // The current tournament; for a player who has been in one, also the last one they were in
        // (statCurrent, its players) and, once it is over, their place in it.
        static object LoadTournamentStats(CloudContext context)
        {
            int current = Current(context);
            JsonObject result = new JsonObject
            {
                { "TournamentId", current },
                { "TournamentCurrentDAU", Players(current) },
                { "TournamentDAU", Players(current) },
                { "servertime", ServerTime() }
            };
            string stored;
            int last = current;
            if (context.Player.Data.TryGetValue("TournamentStats", out stored))
            {
                last = int.Parse(SimpleJson.DeserializeObject<JsonObject>(stored)["statCurrent"].ToString(), CultureInfo.InvariantCulture);
                result["currentTurnamentId"] = current;
                JsonArray position = new JsonArray();
                PlayerLeaderboardEntry entry = PlayFabServer.Ranking(StatName(last)).Find(e => e.PlayFabId == context.PlayFabId);
                if (entry != null)
                {
                    position.Add(new JsonObject { { "Position", entry.Position }, { "StatValue", entry.StatValue } });
                }
                result["playerposition"] = last == current ? (object)string.Empty : position;
            }
            else
            {
                context.Player.Data["TournamentStats"] = SimpleJson.SerializeObject(new JsonObject { { "statCurrent", current }, { "LastPlayerDau", Players(current) } });
            }
            result["playerDataStast"] = SimpleJson.SerializeObject(new JsonObject { { "statCurrent", last }, { "LastPlayerDau", Players(last) } });
            return result;
        }

        // Adds the points to the player's score in the current tournament.
        static object SaveTournamentStats(CloudContext context)
        {
            string stat = StatName(Current(context));
            int points;
            context.Player.Statistics.TryGetValue(stat, out points);
            context.Player.Statistics[stat] = points + Convert.ToInt32(context.Args["point"], CultureInfo.InvariantCulture);
            return new JsonObject { { stat, context.Player.Statistics[stat] } };
        }

        // Starts the new tournament's list of players, if no call has done it yet.
        static object ResetDau(CloudContext context)
        {
            int current = Current(context);
            return new JsonObject { { "TournamentId", current }, { "TournamentCurrentDAU", Players(current) } };
        }

        // The player joins the current tournament's ranking; the answer is the server's time.
        static object UpdateTurnamentDau(CloudContext context)
        {
            string stat = StatName(Current(context));
            if (!context.Player.Statistics.ContainsKey(stat))
            {
                context.Player.Statistics[stat] = 0;
            }
            return ServerTime();
        }

        // The page of the ranking around the player (the first page if unranked), and its first place.
        static object GetTournamentLeaderboard(CloudContext context)
        {
            Current(context);
            List<PlayerLeaderboardEntry> ranking = PlayFabServer.Ranking(context.Args["StatisticNames"] as string);
            int max = Convert.ToInt32(context.Args["MaxResultsCount"], CultureInfo.InvariantCulture);
            int mine = ranking.FindIndex(e => e.PlayFabId == context.PlayFabId);
            JsonObject result = Page(ranking, mine < 0 ? 0 : Math.Max(0, Math.Min(mine - max / 2, ranking.Count - max)), max);
            if (ranking.Count > 0)
            {
                result["FirstPosition"] = new JsonArray { Entry(ranking[0]) };
            }
            return result;
        }

        // A page of the ranking from StartPosition, and the player's own place in it.
        static object GetGlobalLeaderboard(CloudContext context)
        {
            Current(context);
            List<PlayerLeaderboardEntry> ranking = PlayFabServer.Ranking(context.Args["StatisticNames"] as string);
            JsonObject result = Page(ranking, Convert.ToInt32(context.Args["StartPosition"], CultureInfo.InvariantCulture), Convert.ToInt32(context.Args["MaxResultsCount"], CultureInfo.InvariantCulture));
            PlayerLeaderboardEntry mine = ranking.Find(e => e.PlayFabId == context.PlayFabId);
            if (mine != null)
            {
                result["MyPosition"] = new JsonArray { new JsonObject { { "Position", mine.Position }, { "StatValue", mine.StatValue } } };
            }
            return result;
        }

        static JsonObject Page(List<PlayerLeaderboardEntry> ranking, int start, int max)
        {
            JsonArray rows = new JsonArray();
            rows.AddRange(ranking.Skip(Math.Max(0, start)).Take(max).Select(Entry));
            return new JsonObject { { "Leaderboard", rows } };
        }

        // A ranking row with the player's profile: name, statistics, picture.
        static object Entry(PlayerLeaderboardEntry entry)
        {
            PlayFabServer.Account account = PlayFabServer.Find(entry.PlayFabId);
            JsonObject row = new JsonObject { { "PlayFabId", entry.PlayFabId }, { "Position", entry.Position }, { "StatValue", entry.StatValue } };
            if (entry.DisplayName != null)
            {
                row["DisplayName"] = entry.DisplayName;
            }
            JsonArray statistics = new JsonArray();
            statistics.AddRange(account.Statistics.Select(s => new JsonObject { { "StatisticName", s.Key }, { "Value", s.Value } }));
            row["UserStatistics"] = statistics;
            string imageUrl;
            if (account.Data.TryGetValue("profileImageUrl", out imageUrl))
            {
                row["profileImageUrl"] = imageUrl;
            }
            return row;
        }
    }
}
