// Stand-in for the OneSignal push SDK (push notifications, plain stand-in): records and logs the app id, the tags and the push registration.
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    public static readonly Dictionary<string, string> Tags = new Dictionary<string, string>();

    static OneSignal()
    {
        Engine.OnReset += () =>
        {
            Tags.Clear();
        };
    }

    public static void Init(string appId, string googleProjectNumber, NotificationReceived handler)
    {
        Debug.Log("[OneSignal] Init " + appId + " " + googleProjectNumber);
    }

    public static void SendTags(Dictionary<string, string> tags)
    {
        foreach (KeyValuePair<string, string> tag in tags)
        {
            Tags[tag.Key] = tag.Value;
            Debug.Log("[OneSignal] tag " + tag.Key + " = " + tag.Value);
        }
    }

    public static void RegisterForPushNotifications()
    {
        Debug.Log("[OneSignal] RegisterForPushNotifications");
    }
}
