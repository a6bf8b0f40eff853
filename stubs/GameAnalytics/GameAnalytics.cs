// Stand-in for the GameAnalytics SDK (analytics, plain stand-in): records and logs the events it is sent.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType
    {
        Source,
        Sink
    }

    public static class GameAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        static GameAnalytics()
        {
            Engine.OnReset += Events.Clear;
        }

        public static void NewDesignEvent(string eventName)
        {
            Record("Design " + eventName);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Record("Resource " + flowType + " " + currency + " " + amount.ToString(CultureInfo.InvariantCulture) + " " + itemType + " " + itemId);
        }

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            Record("Business " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType + " " + receipt + " " + signature);
        }

        /// <summary>
        /// Events are only kept in this list and logged here, while the GameAnalytics SDK sends
        /// them to its servers.
        /// </summary>
        static void Record(string line)
        {
            Events.Add(line);
            Debug.Log("[GameAnalytics] " + line);
        }
    }
}
