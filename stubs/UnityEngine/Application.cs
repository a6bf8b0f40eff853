// Stand-in for Unity's Application, Screen and SystemInfo (engine, plain stand-in): a phone-sized screen, the device id from a setting.
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese,
        Dutch,
        English,
        French,
        German,
        Italian,
        Japanese,
        Korean,
        Portuguese,
        Russian,
        Spanish,
        Thai,
        Turkish,
        Unknown
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static bool QuitRequested;

        public static string persistentDataPath
        {
            get
            {
                // This is a folder under the system temp path, unlike Unity's own per-app data
                // folder.
                string p = Path.Combine(Path.GetTempPath(), "standin-persistent");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>
        /// Only sets QuitRequested, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit()
        {
            QuitRequested = true;
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 320f;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return Engine.DeviceId; }
        }
    }
}
