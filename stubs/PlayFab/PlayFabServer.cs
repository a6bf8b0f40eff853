// Stand-in for the PlayFab game server: its state in memory, its settings, and its file for runs that follow.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using PlayFab.ClientModels;
using PlayFab.Json;

namespace PlayFab
{
    /// <summary>
    /// Keeps the whole backend in memory. Accounts, title data, internal data and events sit in one
    /// State, which Load can read from a JSON file and Changed rewrites after every successful
    /// client call once a path is set. TakeFailure makes calls fail while the engine's network is
    /// off or FailNext has set failures. Title data merges a file, read again when its write time
    /// changes, under the values set by SetTitleData.
    /// </summary>
    public static class PlayFabServer
    {
        public class Account
        {
            public string PlayFabId;
            public string CustomId;
            public string AndroidDeviceId;
            public string FacebookToken;
            public string DisplayName;
            public DateTime Created;
            public Dictionary<string, string> Data = new Dictionary<string, string>();
            // Per-player data that only CloudScript handlers see.
            public Dictionary<string, string> Internal = new Dictionary<string, string>();
            public Dictionary<string, int> Currency = new Dictionary<string, int>();
            public Dictionary<string, int> Statistics = new Dictionary<string, int>();
        }

        public class PlayerEvent
        {
            public string PlayFabId;
            public string EventName;
            public string Body;
            public DateTime Timestamp;
        }

        class State
        {
            public List<Account> Accounts = new List<Account>();
            public Dictionary<string, string> TitleData = new Dictionary<string, string>();
            public Dictionary<string, string> InternalData = new Dictionary<string, string>();
            public List<PlayerEvent> Events = new List<PlayerEvent>();
        }

        // Settings.
        public static string TitleDataPath;
        public static int StartingCoins = 500;
        public static int StartingBucks = 10;
        public static TimeSpan ClockOffset;
        public static string ContentUrl = "http://content.playfab.local/";

        public static DateTime Now
        {
            get { return DateTime.UtcNow + ClockOffset; }
        }

        // CloudScript functions by name; other files add theirs.
        public static readonly Dictionary<string, Func<CloudContext, object>> CloudScript = new Dictionary<string, Func<CloudContext, object>>();

        static State state = new State();
        static string statePath;
        static int failCount;
        static int failHttpCode;
        static PlayFabErrorCode failCode;
        static string failCall;
        static string titleDataFile;
        static DateTime titleDataTime;
        static Dictionary<string, string> titleDataFromFile = new Dictionary<string, string>();

        // A fresh engine is a fresh game process: its login session ends, the server stays.
        static PlayFabServer()
        {
            UnityEngine.Engine.OnReset += () => LoggedIn = null;
        }

        // The account the client is logged in as, null before a login.
        public static Account LoggedIn { get; internal set; }

        public static List<Account> Accounts
        {
            get { return state.Accounts; }
        }

        // Server-wide data that only CloudScript handlers see (kept in the state file).
        public static Dictionary<string, string> InternalData
        {
            get { return state.InternalData; }
        }

        public static List<PlayerEvent> Events
        {
            get { return state.Events; }
        }

        // Title data: the file at TitleDataPath, with what the server has written over it.
        public static Dictionary<string, string> TitleData
        {
            get
            {
                LoadTitleDataFile();
                Dictionary<string, string> data = new Dictionary<string, string>(titleDataFromFile);
                foreach (KeyValuePair<string, string> pair in state.TitleData)
                {
                    data[pair.Key] = pair.Value;
                }
                return data;
            }
        }

        public static void SetTitleData(string key, string value)
        {
            state.TitleData[key] = value;
        }

        // The next count calls fail (count < 0: every call until Reset); call limits it to one
        // API method or CloudScript function name.
        public static void FailNext(int count, int httpCode, PlayFabErrorCode code, string call = null)
        {
            failCount = count;
            failHttpCode = httpCode;
            failCode = code;
            failCall = call;
        }

        public static void Reset()
        {
            state = new State();
            statePath = null;
            LoggedIn = null;
            failCount = 0;
            ClockOffset = TimeSpan.Zero;
        }

        public static void Save(string path)
        {
            File.WriteAllText(path, JsonSerializer.Serialize(state, new JsonSerializerOptions { IncludeFields = true, WriteIndented = true }));
        }

        // Loads the state saved at path (none yet: an empty server); later changes are saved there.
        public static void Load(string path)
        {
            state = File.Exists(path) ? JsonSerializer.Deserialize<State>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true }) : new State();
            statePath = path;
            LoggedIn = null;
        }

        public static Account Find(string playFabId)
        {
            return state.Accounts.Find(a => a.PlayFabId == playFabId);
        }

        // Players holding the statistic, highest value first, ties in account order; Position is 0-based.
        public static List<PlayerLeaderboardEntry> Ranking(string statisticName)
        {
            List<PlayerLeaderboardEntry> ranking = state.Accounts
                .Where(a => statisticName != null && a.Statistics.ContainsKey(statisticName))
                .OrderByDescending(a => a.Statistics[statisticName])
                .Select(a => new PlayerLeaderboardEntry { PlayFabId = a.PlayFabId, DisplayName = a.DisplayName, StatValue = a.Statistics[statisticName] })
                .ToList();
            for (int i = 0; i < ranking.Count; i++)
            {
                ranking[i].Position = i;
            }
            return ranking;
        }

        internal static Account CreateAccount()
        {
            Account account = new Account { Created = Now };
            do
            {
                account.PlayFabId = Random.Shared.NextInt64(0, long.MaxValue).ToString("X16");
            }
            while (Find(account.PlayFabId) != null);
            account.Currency["01"] = StartingCoins;
            account.Currency["02"] = StartingBucks;
            state.Accounts.Add(account);
            return account;
        }

        internal static PlayFabError TakeFailure(string call, string function)
        {
            if (!UnityEngine.Engine.NetworkOn)
            {
                return Error(503, PlayFabErrorCode.ServiceUnavailable, "No connection");
            }
            if (failCount != 0 && (failCall == null || failCall == call || failCall == function))
            {
                if (failCount > 0)
                {
                    failCount--;
                }
                return Error(failHttpCode, failCode, "Failure set by PlayFabServer.FailNext");
            }
            return null;
        }

        internal static PlayFabError Error(int httpCode, PlayFabErrorCode code, string message)
        {
            return new PlayFabError { HttpCode = httpCode, Error = code, ErrorMessage = message };
        }

        internal static void Changed()
        {
            if (statePath != null)
            {
                Save(statePath);
            }
        }

        internal static ExecuteCloudScriptResult Execute(string functionName, object parameter)
        {
            ExecuteCloudScriptResult result = new ExecuteCloudScriptResult { Logs = new List<LogStatement>() };
            Func<CloudContext, object> handler;
            if (functionName == null || !CloudScript.TryGetValue(functionName, out handler))
            {
                result.Error = new ScriptExecutionError { Error = "CloudScriptNotFound", Message = "No function named " + functionName + " was found to execute" };
                return result;
            }
            CloudContext context = new CloudContext
            {
                PlayFabId = LoggedIn.PlayFabId,
                Args = SimpleJson.DeserializeObject(SimpleJson.SerializeObject(parameter)) as JsonObject ?? new JsonObject(),
                Logs = result.Logs
            };
            try
            {
                // Handlers are C# delegates run in process, unlike PlayFab, which runs the title's
                // JavaScript. A thrown exception still comes back in result.Error as
                // JavascriptException, not through the error callback.
                object value = handler(context);
                result.FunctionResult = value == null ? null : SimpleJson.DeserializeObject(SimpleJson.SerializeObject(value));
            }
            catch (Exception e)
            {
                result.Error = new ScriptExecutionError { Error = "JavascriptException", Message = e.Message };
            }
            return result;
        }

        static void LoadTitleDataFile()
        {
            if (TitleDataPath == null)
            {
                titleDataFromFile.Clear();
                titleDataFile = null;
                return;
            }
            DateTime written = File.GetLastWriteTimeUtc(TitleDataPath);
            if (TitleDataPath == titleDataFile && written == titleDataTime)
            {
                return;
            }
            JsonObject entries = SimpleJson.DeserializeObject<JsonObject>(File.ReadAllText(TitleDataPath));
            titleDataFromFile = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> entry in entries)
            {
                titleDataFromFile[entry.Key] = entry.Value as string ?? SimpleJson.SerializeObject(entry.Value);
            }
            titleDataFile = TitleDataPath;
            titleDataTime = written;
        }
    }
}
