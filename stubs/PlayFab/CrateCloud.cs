// Stand-in for the title's "CrateCloud" CloudScript on the PlayFab game server: rolls what a crate gives from its chances in the title data and the player's weapons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using PlayFab.Json;

namespace PlayFab
{
    static class CrateCloud
    {
        static readonly string[] Stats = { "Precision", "Range", "Zoom", "Reliability", "Time" };

#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Register()
        {
            PlayFabServer.CloudScript["CrateCloud"] = Open;
        }

        // {code, action, weapon_id, upgrade_id}: "200" with a weapon the player lacks, of a rarity drawn with the crate's
        // hidden odds (the second of each "public;hidden" pair), which is added to the player's weapons; or a stat step of
        // an owned weapon; or a recharge of a worn one. "404": no such player; "400": no such crate; "401": nothing to give.
        static object Open(CloudContext context)
        {
            PlayFabServer.Account player = PlayFabServer.Find(context.Args["userId"] as string);
            if (player == null)
            {
                return new JsonObject { { "code", "404" } };
            }
            JsonObject crate = Table(context, "Crate").FirstOrDefault(c => c["id"] as string == context.Args["crateId"] as string);
            if (crate == null)
            {
                return new JsonObject { { "code", "400" } };
            }
            Dictionary<string, JsonObject> weapons = Table(context, "Weapons").ToDictionary(w => w["id"] as string);
            string saved;
            JsonArray owned = player.Data.TryGetValue("playerweapon", out saved) ? SimpleJson.DeserializeObject<JsonObject>(saved)["playerweapon"] as JsonArray : new JsonArray();
            List<JsonObject> mine = owned.Cast<JsonObject>().ToList();

            Dictionary<string, int> odds = new Dictionary<string, int>();
            string[] pairs = (crate["raritychance"] as string).Split('-');
            for (int i = 0; i < pairs.Length; i++)
            {
                odds["Rar0" + (i + 1)] = int.Parse(pairs[i].Split(';')[1]);
            }
            int chance;
            List<JsonObject> lacking = weapons.Values.Where(w => !mine.Any(p => p["weaponId"] as string == w["id"] as string)
                && odds.TryGetValue(w["rarity"] as string, out chance) && chance > 0).ToList();
            List<Tuple<JsonObject, string>> steps = mine.SelectMany(p => Stats.Select(s => Tuple.Create(p, s)))
                .Where(u => Number(u.Item1, u.Item2.ToLower() + "Step") < Number(weapons[u.Item1["weaponId"] as string], u.Item2.ToLower() + "totstep")).ToList();
            List<JsonObject> worn = mine.Where(p => weapons[p["weaponId"] as string]["basicweapon"] as string != "1"
                && Number(p, "maintenance") < Number(weapons[p["weaponId"] as string], "maintenance")).ToList();

            Dictionary<string, int> chances = new Dictionary<string, int>
            {
                { "weapon", lacking.Count == 0 ? 0 : Math.Max(Number(crate, "minchanceweapon"), Number(crate, "chanceweapon") * lacking.Count / weapons.Count) },
                { "upgrade", steps.Count == 0 ? 0 : Number(crate, "chanceupgrade") },
                { "recharge", worn.Count == 0 ? 0 : Number(crate, "chancerecharge") + Number(crate, "chancefullrecharge") }
            };
            string action = Pick(chances.Keys.Where(a => chances[a] > 0).ToList(), a => chances[a]);
            if (action == null)
            {
                return new JsonObject { { "code", "401" } };
            }
            JsonObject result = new JsonObject { { "code", "200" }, { "action", action } };
            if (action == "weapon")
            {
                string rarity = Pick(lacking.Select(w => w["rarity"] as string).Distinct().ToList(), r => odds[r]);
                JsonObject weapon = Pick(lacking.Where(w => w["rarity"] as string == rarity).ToList(), w => 1);
                owned.Add(new JsonObject
                {
                    { "weaponId", weapon["id"] }, { "maintenance", weapon["maintenance"] }, { "precisionId", weapon["precisionmin"] },
                    { "rangeId", weapon["rangemin"] }, { "zoomId", weapon["zoommin"] }, { "reliabilityId", weapon["reliabilitymin"] },
                    { "state", "5" }, { "precisionStep", "0" }, { "rangeStep", "0" }, { "zoomStep", "0" }, { "reliabilityStep", "0" }, { "timeStep", "0" }
                });
                player.Data["playerweapon"] = SimpleJson.SerializeObject(new JsonObject { { "playerweapon", owned } });
                result["weapon_id"] = weapon["id"];
            }
            else if (action == "upgrade")
            {
                Tuple<JsonObject, string> step = Pick(steps, u => Number(weapons[u.Item1["weaponId"] as string], u.Item2.ToLower() + "chance"));
                result["weapon_id"] = step.Item1["weaponId"];
                result["upgrade_id"] = step.Item2;
            }
            else
            {
                result["weapon_id"] = Pick(worn, p => 1)["weaponId"];
            }
            return result;
        }

        static List<JsonObject> Table(CloudContext context, string key)
        {
            return SimpleJson.DeserializeObject<JsonArray>(context.TitleData[key]).Cast<JsonObject>().ToList();
        }

        // A missing field counts 0; chances such as "15" or "2.5" count their whole part.
        static int Number(JsonObject o, string key)
        {
            object v;
            return o.TryGetValue(key, out v) && v != null ? (int)double.Parse(v.ToString(), System.Globalization.CultureInfo.InvariantCulture) : 0;
        }

        // One item drawn with the given weights (evenly when they are all 0); null from an empty list.
        static T Pick<T>(List<T> items, Func<T, int> weight) where T : class
        {
            int total = items.Sum(weight);
            int roll = Random.Shared.Next(total > 0 ? total : items.Count);
            foreach (T item in items)
            {
                roll -= total > 0 ? weight(item) : 1;
                if (roll < 0)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
