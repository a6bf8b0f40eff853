// Stand-in for Stan's Assets' Android local notifications (device service, plain stand-in): keeps and logs the scheduled notifications.
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class AndroidNotificationManager : Singleton<AndroidNotificationManager>
{
    public class LocalNotification
    {
        public int Id;
        public string Title;
        public string Message;
        public int Seconds;
    }

    public static readonly List<LocalNotification> Scheduled = new List<LocalNotification>();
    static int lastId;

    static AndroidNotificationManager()
    {
        Engine.OnReset += Reset;
    }

    public static void Reset()
    {
        Scheduled.Clear();
        lastId = 0;
    }

    /// <summary>
    /// Only stores and logs it, ids counting from one after each reset; the plugin instead has
    /// Android show it later.
    /// </summary>
    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        lastId++;
        Scheduled.Add(new LocalNotification { Id = lastId, Title = title, Message = message, Seconds = seconds });
        Debug.Log("[AndroidNotification] scheduled " + lastId + " in " + seconds + " s: " + title + " / " + message);
        return lastId;
    }

    public void CancelLocalNotification(int id, bool clearShown)
    {
        int removed = Scheduled.RemoveAll(n => n.Id == id);
        Debug.Log("[AndroidNotification] cancel " + id + (removed > 0 ? string.Empty : " (none scheduled)"));
    }
}
