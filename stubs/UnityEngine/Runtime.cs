// Stand-in for the game engine's runtime services (UnityEngine): time, input, screen, camera,
// debug output, scene loading, PlayerPrefs kept in a file and Resources read from a folder beside
// the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled seconds since the start.</summary>
        public static float time;
        /// <summary>The frame's time times timeScale; the fixed step inside FixedUpdate.</summary>
        public static float deltaTime;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public enum KeyCode { None, Alpha1, Alpha2, Alpha3, Alpha4, R, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }

        public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
    }

    public static class Screen
    {
        public static int width = 480;
        public static int height = 320;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Engine.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild;

        public static void Log(object message) { Console.WriteLine(message); }

        /// <summary>Nothing is drawn: the stand-in has no renderer.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public static string version = "1.0";

        /// <summary>At the end of the frame every object not kept is destroyed and the scene is built.</summary>
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
    }

    public static class PlayerPrefs
    {
        static string filePath = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        static Dictionary<string, int> values;

        /// <summary>Where the values are kept; setting it reads them again from there.</summary>
        public static string FilePath
        {
            get { return filePath; }
            set { filePath = value; values = null; }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(filePath))
                    {
                        foreach (string[] pair in File.ReadAllLines(filePath).Select(l => l.Split('\t')).Where(p => p.Length == 2))
                        {
                            values[pair[0]] = int.Parse(pair[1]);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save() { File.WriteAllLines(filePath, Values.Select(p => p.Key + "\t" + p.Value)); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/path.txt beside the program; null when there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
