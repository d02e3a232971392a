// Stand-in for the Unity engine (not rebuilt): PlayerPrefs, kept as a JSON object in the file named
// by the PLAYERPREFS_FILE setting (ints as numbers, strings as strings).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;

        /// <summary>The full path of this player's PlayerPrefs file.</summary>
        internal static string FilePath
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return Path.GetFullPath(string.IsNullOrEmpty(file) ? "PlayerPrefs.txt" : file);
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, object>();
                    string path = FilePath;
                    if (File.Exists(path))
                    {
                        try
                        {
                            foreach (KeyValuePair<string, JToken> entry in JObject.Parse(File.ReadAllText(path)))
                            {
                                s_Values[entry.Key] = entry.Value.Type == JTokenType.Integer ? (object)(int)entry.Value : (string)entry.Value;
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("PlayerPrefs file " + path + " could not be read: " + e.Message);
                        }
                    }
                }
                return s_Values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int i ? i : defaultValue;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Every set or delete rewrites the whole file at once, whereas Unity keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            Save();
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }
}
