// Stand-in for Unity's PlayerPrefs (engine, plain stand-in): the device's stored preferences, in memory.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            int i;
            return values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v;
            float f;
            return values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        /// <summary>
        /// Save does nothing here and values live only in memory, kept between runs by the Player
        /// through All, whereas Unity writes them to the device's storage.
        /// </summary>
        public static void Save()
        {
        }

        // The device's storage, which outlives a run of the game: the Player keeps and restores it.
        public static Dictionary<string, string> All
        {
            get { return values; }
            set { values = new Dictionary<string, string>(value); }
        }
    }
}
