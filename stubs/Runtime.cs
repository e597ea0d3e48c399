// Stand-in for the Unity engine: not the engine, only the time, input, log, random, math, saving and
// resource members that src/ calls, doing their work for real. The host's side is marked as such.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        // Set by each frame, scaled by timeScale.
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        I = 105
    }

    public static class Input
    {
        // The host's side: what it pressed for the next frame; cleared when that frame ends.
        public static KeyCode? key;
        public static bool mouse;

        public static bool GetKeyDown(KeyCode k)
        {
            return key == k;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouse;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        // The player's log: standard error.
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        // The maximum is left out.
        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)source.NextDouble() * (max - min);
        }
    }

    public static class Mathf
    {
        // Halves go to the even integer.
        public static float Round(float f)
        {
            return (float)Math.Round(f, MidpointRounding.ToEven);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        // Gradient noise in 0..1: at each whole point a pseudo-random gradient, blended smoothly.
        public static float PerlinNoise(float x, float y)
        {
            int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y);
            float fx = x - xi, fy = y - yi;
            float u = fx * fx * fx * (fx * (fx * 6 - 15) + 10), v = fy * fy * fy * (fy * (fy * 6 - 15) + 10);
            float bottom = Lerp(Gradient(xi, yi, fx, fy), Gradient(xi + 1, yi, fx - 1, fy), u);
            float top = Lerp(Gradient(xi, yi + 1, fx, fy - 1), Gradient(xi + 1, yi + 1, fx - 1, fy - 1), u);
            return Math.Clamp(Lerp(bottom, top, v) * 0.5f + 0.5f, 0f, 1f);
        }

        static float Gradient(int xi, int yi, float dx, float dy)
        {
            uint h = (uint)(xi * 374761393 + yi * 668265263);
            h = (h ^ (h >> 13)) * 1274126177;
            switch ((h >> 16) & 3)
            {
                case 0: return dx + dy;
                case 1: return -dx + dy;
                case 2: return dx - dy;
                default: return -dx - dy;
            }
        }
    }

    // Keys live in a file beside the program, so a save outlives it.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> keys;

        static Dictionary<string, string> Keys
        {
            get
            {
                if (keys == null)
                    keys = File.Exists(file) ? File.ReadLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return keys;
            }
        }

        static void Set(string key, string value)
        {
            Keys[key] = value;
            File.WriteAllLines(file, keys.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key) { return Keys.ContainsKey(key); }
        public static int GetInt(string key) { return HasKey(key) ? int.Parse(keys[key], CultureInfo.InvariantCulture) : 0; }
        public static float GetFloat(string key) { return HasKey(key) ? float.Parse(keys[key], CultureInfo.InvariantCulture) : 0; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void DeleteAll()
        {
            Keys.Clear();
            File.Delete(file);
        }
    }

    public class Sprite : Object
    {
    }

    // Loads from the Resources folder beside the program; null when no file has that name.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, name + ".*").Length == 0)
                return null;
            return new T { name = name };
        }
    }
}
