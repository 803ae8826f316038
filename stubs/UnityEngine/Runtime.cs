// Stand-in for UnityEngine's statics and plain components: Time, Debug, Application, Screen, Input, PlayerPrefs, Camera, Sprite, SpriteRenderer, Animator, AudioSource.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // Prints the address instead of opening it, unlike Unity.
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        /// <summary>
        /// The fullscreen flag is ignored, unlike Unity, which applies it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Input
    {
        public static int touchCount
        {
            get { return Engine.tapped ? 1 : 0; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return Engine.tapped && button == 0;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Load(string path)
        {
            file = path;
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                        values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
        }

        internal static void Clear()
        {
            values.Clear();
            file = null;
        }

        /// <summary>
        /// Each change rewrites the whole file at once; Unity writes prefs on Save or on quit.
        /// </summary>
        static void Set(string key, string value)
        {
            values[key] = value;
            if (file != null)
            {
                var lines = new List<string>();
                foreach (var pair in values)
                    lines.Add(pair.Key + "\t" + pair.Value);
                File.WriteAllLines(file, lines);
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out string v) ? v : "";
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// A stored value that stays 16:9 until something sets it; Unity derives it from the
        /// screen.
        /// </summary>
        public float aspect = 16f / 9f;

        public static Camera main
        {
            get
            {
                // Does not check that the Camera is enabled, which Unity requires.
                GameObject g = Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
                return g == null ? null : g.GetComponent<Camera>();
            }
        }
    }

    public class Sprite : Object
    {
        /// <summary>A blank placeholder with a name.</summary>
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX;
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Empty, so no sound plays, unlike Unity.
        /// </summary>
        public void Play()
        {
        }
    }
}
