// Stand-in for the Unity engine's runtime services (Screen, Application, PlayerPrefs, Input, Random, Debug, AudioSource) on this machine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Screen
    {
        // The layout's own reference size.
        public static int width
        {
            get { return 750; }
        }

        public static int height
        {
            get { return 1334; }
        }

        public static ScreenOrientation orientation
        {
            // Always Portrait, unlike Unity, which reports the device's current orientation.
            get { return ScreenOrientation.Portrait; }
        }

        public static bool fullScreen { get; set; }
    }

    public static class Application
    {
        internal static readonly string defaultDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TriPeaks");

        // Android, the game's target, unless the host sets another.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        // Where PlayerPrefs keeps its file; the host may point it elsewhere.
        public static string persistentDataPath { get; set; } = defaultDataPath;

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only a LANG starting with tr gives Turkish, and any other value or no LANG gives
                // English; Unity reads the system's language setting and knows many more
                // languages.
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                return lang.StartsWith("tr", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Turkish : SystemLanguage.English;
            }
        }

        public static void Quit()
        {
            Engine.running = false;
        }
    }

    // Kept as key=value lines in a file under Application.persistentDataPath.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        public static bool HasKey(string key)
        {
            return Load().ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string value;
            return Load().TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Load()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            // Each set rewrites the whole file at once, unlike Unity, which holds changes in
            // memory until PlayerPrefs.Save or quitting.
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Forget()
        {
            values = null;
        }

        static Dictionary<string, string> Load()
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int split = line.IndexOf('=');
                        values[line.Substring(0, split)] = line.Substring(split + 1);
                    }
                }
            }
            return values;
        }
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.keysUp.Contains(key);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The top is excluded, as for the engine's int overload.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class AudioSource : MonoBehaviour
    {
        public bool mute;

        // There is no sound device: playing writes the source's name.
        public void Play()
        {
            if (!mute)
            {
                Console.WriteLine("sound: " + name);
            }
        }
    }
}
