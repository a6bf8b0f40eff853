// Stand-in for the title's CloudScript on the PlayFab game server: the context a handler gets, and the handlers for login days, free coins, opponents and game data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using PlayFab.ClientModels;
using PlayFab.Json;

namespace PlayFab
{
    public class CloudContext
    {
        public string PlayFabId;
        public JsonObject Args;
        public List<LogStatement> Logs;

        public PlayFabServer.Account Player
        {
            get { return PlayFabServer.Find(PlayFabId); }
        }

        public Dictionary<string, string> TitleData
        {
            get { return PlayFabServer.TitleData; }
        }

        public void Log(string message)
        {
            Logs.Add(new LogStatement { Message = message });
        }
    }

    static class CloudScriptHandlers
    {
#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Register()
        {
            PlayFabServer.CloudScript["checkDailyLogin"] = CheckDailyLogin;
            PlayFabServer.CloudScript["checkfreecoinStart"] = FreeCoinSecondsLeft;
            PlayFabServer.CloudScript["checkfreecoin"] = ClaimFreeCoin;
            PlayFabServer.CloudScript["getOpponentStats"] = GetOpponentStats;
            PlayFabServer.CloudScript["saveGameData"] = SaveGameData;
        }

        // "true" on the player's first call of a server day, "false" after.
        static object CheckDailyLogin(CloudContext context)
        {
            string today = PlayFabServer.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string last;
            context.Player.Internal.TryGetValue("lastDailyLogin", out last);
            context.Player.Internal["lastDailyLogin"] = today;
            return last != today ? "true" : "false";
        }

        // Seconds until the free coins, from the last claim and the last FreeCoins entry's time.
        static object FreeCoinSecondsLeft(CloudContext context)
        {
            string last;
            if (!context.Player.Internal.TryGetValue("lastFreeCoin", out last))
            {
                return 0;
            }
            JsonArray freeCoins = SimpleJson.DeserializeObject<JsonArray>(context.TitleData["FreeCoins"]);
            int wait = int.Parse((freeCoins[freeCoins.Count - 1] as JsonObject)["time"].ToString(), CultureInfo.InvariantCulture);
            DateTime claimed = DateTime.Parse(last, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            double left = (claimed.AddSeconds(wait) - PlayFabServer.Now).TotalSeconds;
            return left > 0 ? (int)Math.Ceiling(left) : 0;
        }

        // As FreeCoinSecondsLeft; at 0 the claim is recorded and the wait starts again.
        static object ClaimFreeCoin(CloudContext context)
        {
            int left = (int)FreeCoinSecondsLeft(context);
            if (left == 0)
            {
                context.Player.Internal["lastFreeCoin"] = PlayFabServer.Now.ToString("o", CultureInfo.InvariantCulture);
            }
            return left;
        }

        static object GetOpponentStats(CloudContext context)
        {
            PlayFabServer.Account opponent = PlayFabServer.Find(context.Args["opponentid"] as string);
            if (opponent == null)
            {
                throw new ArgumentException("No player " + context.Args["opponentid"]);
            }
            JsonObject data = new JsonObject();
            string imageUrl;
            if (opponent.Data.TryGetValue("profileImageUrl", out imageUrl))
            {
                data["profileImageUrl"] = new JsonObject { { "Value", imageUrl } };
            }
            JsonArray statistic = new JsonArray();
            foreach (KeyValuePair<string, int> stat in opponent.Statistics)
            {
                statistic.Add(new JsonObject { { "StatisticName", stat.Key }, { "Value", stat.Value } });
            }
            return new JsonObject { { "Data", data }, { "statistic", statistic } };
        }

        static object SaveGameData(CloudContext context)
        {
            string key = context.Args["key"] as string;
            object value = context.Args["value"];
            PlayFabServer.SetTitleData(key, value as string ?? SimpleJson.SerializeObject(value));
            return new JsonObject { { "saved", key } };
        }
    }
}
