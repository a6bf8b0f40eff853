// Stand-in for Stan's Assets' native device calls (device services, plain stand-ins): the rating page, the iOS notification events and the status bar.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using UnityEngine;

public static class AndroidNativeUtility
{
    public static readonly List<string> OpenedPages = new List<string>();

    static AndroidNativeUtility()
    {
        Engine.OnReset += OpenedPages.Clear;
    }

    public static void OpenAppRatingPage(string url)
    {
        OpenedPages.Add(url);
        Debug.Log("[AndroidNative] OpenAppRatingPage " + url);
    }
}

public static class ISN_LocalNotificationsController
{
    public static event Action<Result> OnNotificationScheduleResult;
}

public static class SA_StatusBar
{
    static string current = string.Empty;

    static SA_StatusBar()
    {
        Engine.OnReset += () => current = string.Empty;
    }

    public static string text
    {
        get { return current; }
        set
        {
            current = value;
            Debug.Log("[StatusBar] " + value);
        }
    }
}
