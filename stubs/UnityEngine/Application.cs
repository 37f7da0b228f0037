// A plain stand-in for the Unity engine's application, saved preferences and social (Game Center)
// services. What the scripts ask of them is printed and recorded in Engine for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        // The host sets it before it adds components, because the scripts read it in field
        // initialisers.
        public static RuntimePlatform platform { get; set; }

        public static void Quit()
        {
            Engine.Print("Application.Quit");
            Engine.QuitRequested = true;
        }

        // The load takes effect at the end of the frame, so the caller's code after it still runs.
        public static void LoadLevel(string name)
        {
            Engine.Print("Application.LoadLevel " + name);
            Engine.PendingLevel = name;
        }

        public static void LoadLevelAsync(int index)
        {
            Engine.Print("Application.LoadLevelAsync " + index);
            Engine.PendingLevel = Engine.BuildScenes[index];
        }

        public static void OpenURL(string url)
        {
            Engine.Print("Application.OpenURL " + url);
        }
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    // Stands in for the achievements service (Game Center), which is not rebuilt.
    public static class Social
    {
        static readonly List<string> reported = new List<string>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported.Add(achievementID);
            Engine.Print("Social.ReportProgress " + achievementID + " " + progress);
            callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Engine.Print("Social.ShowAchievementsUI [" + string.Join(", ", reported) + "]");
        }
    }
}
