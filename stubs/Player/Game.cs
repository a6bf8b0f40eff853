// The start's settings (stand-in for the Unity player): where the stand-ins find their data, the device they run on, and a phone's fresh start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Facebook.Unity;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public class Options
    {
        public bool Development;
        public string Device = "standin-device-0001";
        public string ServerFile;
        public string FacebookUser = "1000001";
    }

    public static class Game
    {
        static readonly Dictionary<string, Dictionary<string, string>> devices = new Dictionary<string, Dictionary<string, string>>();
        static Options current;

        // src/Resources, where the build found it.
        public static string Resources
        {
            get
            {
                return Path.GetFullPath(typeof(Game).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "Resources").Value);
            }
        }

        // A phone starts the game: fresh memory, the device's stored preferences, then build index 0.
        public static void Start(Options options)
        {
            Stop();
            current = options;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // The player's runtime has the legacy code pages (the zip library names its entries in IBM437).
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            Engine.Reset();
            FreshStatics();
            Engine.ResourcesPath = Resources;
            Engine.DeviceId = options.Device;
            Engine.Reachable("google.com");
            PlayFabServer.TitleDataPath = Path.Combine(Engine.ResourcesPath, "titledata.json");
            if (options.ServerFile != null)
            {
                PlayFabServer.Load(options.ServerFile);
                if (File.Exists(PrefsFile(options)))
                {
                    devices[options.Device] = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(PrefsFile(options)));
                }
            }
            Dictionary<string, string> prefs;
            PlayerPrefs.All = devices.TryGetValue(options.Device, out prefs) ? prefs : new Dictionary<string, string>();
            FacebookStandIn.UserId = options.FacebookUser;
            FacebookStandIn.UserName = "Facebook User " + options.FacebookUser;
            FacebookStandIn.Email = "user" + options.FacebookUser + "@example.com";
            FacebookStandIn.AccessToken = "token-" + options.FacebookUser;
            DEBUGmanager.isDevelopmentBuild = options.Development;
            Scenes.Register();
            SceneManager.LoadScene(0);
            Engine.Run(0.5f);
        }

        // The game is closed: the device keeps its preferences, the server its state.
        public static void Stop()
        {
            if (current == null)
            {
                return;
            }
            devices[current.Device] = new Dictionary<string, string>(PlayerPrefs.All);
            if (current.ServerFile != null)
            {
                PlayFabServer.Save(current.ServerFile);
                File.WriteAllText(PrefsFile(current), JsonSerializer.Serialize(PlayerPrefs.All));
            }
            current = null;
        }

        static string PrefsFile(Options options)
        {
            return options.ServerFile + "." + options.Device + ".prefs";
        }

        // A new process starts with the game's static fields at their first values: kept at the first start, given back at the next.
        static Dictionary<FieldInfo, object> firstValues;

        static void FreshStatics()
        {
            if (firstValues == null)
            {
                firstValues = new Dictionary<FieldInfo, object>();
                foreach (Type t in typeof(DataManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                {
                    // Every class constructor in the game's assembly runs here, all at once on the
                    // first start, while a new .NET process runs each one only when its type is
                    // first used.
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Constant and readonly static fields are not given back, so a static
                        // readonly collection keeps whatever an earlier start put into it, unlike
                        // in a new process.
                        if (!f.IsLiteral && !f.IsInitOnly)
                        {
                            firstValues[f] = Copy(f.GetValue(null), new Dictionary<object, object>());
                        }
                    }
                }
            }
            foreach (KeyValuePair<FieldInfo, object> first in firstValues)
            {
                first.Key.SetValue(null, Copy(first.Value, new Dictionary<object, object>()));
            }
        }

        static object Copy(object value, Dictionary<object, object> copies)
        {
            // Delegates and Type objects are kept as they are rather than copied, so a restored
            // static delegate still points at the same target it had at the first start.
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate || value is Type)
            {
                return value;
            }
            object copy;
            if (copies.TryGetValue(value, out copy))
            {
                return copy;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array a = (Array)array.Clone();
                copies[value] = a;
                for (int i = 0; i < a.Length; i++)
                {
                    a.SetValue(Copy(array.GetValue(i), copies), i);
                }
                return a;
            }
            copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
            copies[value] = copy;
            for (Type t = value.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(copy, Copy(f.GetValue(value), copies));
                }
            }
            return copy;
        }
    }
}
