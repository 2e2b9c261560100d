// Stand-in for Unity's PlayerPrefs (UnityEngine), not the real engine: an in-memory key-value store, cleared by EngineHost.Reset.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => store[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => store.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => store[key] = value;
        public static string GetString(string key, string defaultValue = "") => store.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => store[key] = value ?? "";
        public static bool HasKey(string key) => store.ContainsKey(key);
        public static void DeleteAll() => store.Clear();
        /// <summary>
        /// Nothing is written to disk here, unlike Unity.
        /// </summary>
        public static void Save() { }
    }
}
