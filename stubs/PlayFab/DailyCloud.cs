// Stand-in for the title's "DailyCloud" CloudScript function on the PlayFab game server: draws the daily wheel's bonus.
using System;
using System.Runtime.CompilerServices;
using PlayFab.Json;

namespace PlayFab
{
    static class DailyCloudHandler
    {
#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Register()
        {
            PlayFabServer.CloudScript["DailyCloud"] = DailyCloud;
        }

        // One of the eight bonus ids of the spin's DailyBonus_extra row, drawn at random.
        static object DailyCloud(CloudContext context)
        {
            string spin = Convert.ToString(context.Args["numberofspin"], System.Globalization.CultureInfo.InvariantCulture);
            foreach (object entry in SimpleJson.DeserializeObject<JsonArray>(context.TitleData["DailyBonus_extra"]))
            {
                JsonObject row = (JsonObject)entry;
                if (row["numerospin"] as string == spin)
                {
                    string bonus = row["bonus0" + Random.Shared.Next(1, 9) + "_id"] as string;
                    context.Log("spin " + spin + ": " + bonus);
                    return new JsonObject { { "code", "200" }, { "bonus_id", bonus } };
                }
            }
            return new JsonObject { { "code", "404" }, { "message", "No DailyBonus_extra row for spin " + spin } };
        }
    }
}
