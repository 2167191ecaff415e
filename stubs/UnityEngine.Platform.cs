// Stand-in for the game engine's platform services (UnityEngine): the console log, the saved
// preferences and the device language, done with plain .NET.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    /// <summary>
    /// Kept in memory, read on first use from a file beside the running program, and written back
    /// there on Save, so what one run saves is there in the next.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly string s_Path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        private static Dictionary<string, string> s_Values;

        private static Dictionary<string, string> values
        {
            get
            {
                if (PlayerPrefs.s_Values == null)
                {
                    PlayerPrefs.s_Values = new Dictionary<string, string>();
                    if (File.Exists(PlayerPrefs.s_Path))
                    {
                        foreach (string line in File.ReadAllLines(PlayerPrefs.s_Path))
                        {
                            string[] pair = line.Split('=');
                            PlayerPrefs.s_Values[Uri.UnescapeDataString(pair[0])] = Uri.UnescapeDataString(pair[1]);
                        }
                    }
                }
                return PlayerPrefs.s_Values;
            }
        }

        public static bool HasKey(string key)
        {
            return PlayerPrefs.values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string value;
            return PlayerPrefs.values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.values[key] = value;
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.values.Remove(key);
        }

        /// <summary>
        /// Only Save writes the file, so values set without it are lost at exit, unlike Unity,
        /// which also saves PlayerPrefs on quit.
        /// </summary>
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in PlayerPrefs.values)
            {
                lines.Add(Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value));
            }
            File.WriteAllLines(PlayerPrefs.s_Path, lines);
        }
    }

    public enum SystemLanguage
    {
        Russian,
        Ukrainian,
        Belarusian,
        Unknown
    }

    public static class Application
    {
        /// <summary>
        /// The language of the machine's UI culture.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru":
                        return SystemLanguage.Russian;
                    case "uk":
                        return SystemLanguage.Ukrainian;
                    case "be":
                        return SystemLanguage.Belarusian;
                    // Every other language, English included, gives Unknown here, unlike Unity,
                    // whose SystemLanguage has members for many more languages.
                    default:
                        return SystemLanguage.Unknown;
                }
            }
        }
    }
}
