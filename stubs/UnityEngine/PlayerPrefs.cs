// Stand-in for UnityEngine.PlayerPrefs: kept in PlayerPrefs.json in the data folder, written on each change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Reload();
                return values;
            }
        }

        internal static void Reload()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            Dictionary<string, Entry> stored = JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(FilePath));
            foreach (KeyValuePair<string, Entry> pair in stored)
            {
                if (pair.Value.type == "int") values[pair.Key] = (int)pair.Value.number;
                else if (pair.Value.type == "float") values[pair.Key] = (float)pair.Value.number;
                else values[pair.Key] = pair.Value.text;
            }
        }

        private sealed class Entry
        {
            public string type;
            public double number;
            public string text;
        }

        /// <summary>
        /// Each Set already calls this in this stub, so the file is always current, unlike Unity,
        /// which writes the values on Save or when the application quits.
        /// </summary>
        public static void Save()
        {
            Dictionary<string, Entry> stored = new Dictionary<string, Entry>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                if (pair.Value is int) stored[pair.Key] = new Entry { type = "int", number = (int)pair.Value };
                else if (pair.Value is float) stored[pair.Key] = new Entry { type = "float", number = (float)pair.Value };
                else stored[pair.Key] = new Entry { type = "string", text = (string)pair.Value };
            }
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(stored, Formatting.Indented));
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
    }
}
