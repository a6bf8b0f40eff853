// Stand-in for the title's CloudScript replay store on the PlayFab game server: matches uploaded by scenario and level, handed to other players.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using PlayFab.Json;

namespace PlayFab
{
    static class ReplayCloud
    {
#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Register()
        {
            PlayFabServer.CloudScript["WriteReplay"] = WriteReplay;
            PlayFabServer.CloudScript["ReadReplay"] = ReadReplay;
        }

        // The replays of a scenario and level, one per player: [{player, filestring}].
        static JsonArray Stored(string scenary, string level)
        {
            string json;
            return PlayFabServer.InternalData.TryGetValue("replay:" + scenary + "_" + level, out json) ? SimpleJson.DeserializeObject<JsonArray>(json) : new JsonArray();
        }

        // The title's own replay of a scenario and level (the tutorial's opponent), shipped beside the title data in the form WriteReplay takes.
        static string Shipped(string scenary, string level)
        {
            string path = PlayFabServer.TitleDataPath == null ? null : Path.Combine(Path.GetDirectoryName(PlayFabServer.TitleDataPath), "replay_" + scenary + "_" + level + ".txt");
            return path != null && File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }

        // param1 scenario, param2 level (D3), param3 the packed replay, param4 its SHA-1 in hex; the player's earlier replay there is replaced.
        static object WriteReplay(CloudContext context)
        {
            string scenary = context.Args["param1"] as string;
            string level = context.Args["param2"] as string;
            string file = context.Args["param3"] as string;
            string sha1 = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(file ?? string.Empty))).ToLowerInvariant();
            if (string.IsNullOrEmpty(scenary) || string.IsNullOrEmpty(level) || string.IsNullOrEmpty(file) || sha1 != context.Args["param4"] as string)
            {
                throw new ArgumentException("Replay refused: missing field or SHA-1 mismatch");
            }
            JsonArray replays = Stored(scenary, level);
            replays.RemoveAll(r => (r as JsonObject)["player"] as string == context.PlayFabId);
            replays.Add(new JsonObject { { "player", context.PlayFabId }, { "filestring", file } });
            PlayFabServer.InternalData["replay:" + scenary + "_" + level] = SimpleJson.SerializeObject(replays);
            return new JsonObject { { "code", "ok" }, { "filename", scenary + "_" + level + "_" + context.PlayFabId } };
        }

        // The title's replay of that scenario and level, else another player's; "300" when only a lower level has one (the game asks again one level down), "401" for none.
        static object ReadReplay(CloudContext context)
        {
            string scenary = context.Args["scenary"] as string;
            string level = context.Args["level"] as string;
            string shipped = Shipped(scenary, level);
            if (shipped != null)
            {
                return new JsonObject { { "code", "ok" }, { "filestring", shipped }, { "filename", scenary + "_" + level } };
            }
            JsonObject[] others = Stored(scenary, level).Cast<JsonObject>().Where(r => r["player"] as string != context.PlayFabId).ToArray();
            if (others.Length > 0)
            {
                JsonObject replay = others[Random.Shared.Next(others.Length)];
                return new JsonObject { { "code", "ok" }, { "filestring", replay["filestring"] }, { "filename", scenary + "_" + level + "_" + replay["player"] } };
            }
            int wanted = int.Parse(level, CultureInfo.InvariantCulture);
            bool lower = Enumerable.Range(1, Math.Max(wanted - 1, 0))
                .Any(l => Stored(scenary, l.ToString("D3")).Cast<JsonObject>().Any(r => r["player"] as string != context.PlayFabId));
            return new JsonObject { { "code", lower ? "300" : "401" } };
        }
    }
}
