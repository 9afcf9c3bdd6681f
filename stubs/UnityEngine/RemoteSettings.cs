// Stand-in for UnityEngine.RemoteSettings: values from the JSON file named by GAME_REMOTE_SETTINGS, if there is one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        public static event UpdatedEventHandler Updated = null;

        static Dictionary<string, JsonElement> s_Values = new Dictionary<string, JsonElement>();

        /// <summary>Reads the settings file; raises Updated only when one was read.</summary>
        public static void ForceUpdate()
        {
            string path = Environment.GetEnvironmentVariable("GAME_REMOTE_SETTINGS");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.Log("RemoteSettings: no settings file");
                return;
            }
            s_Values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path));
            Debug.Log("RemoteSettings: read " + path);
            Updated?.Invoke();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return s_Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        }
    }
}
