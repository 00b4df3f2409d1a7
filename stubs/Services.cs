// Stand-in for the Unity engine's static services (Time, Input, Screen, PlayerPrefs, Debug,
// Application, Handheld, Physics), written from what the game's scripts call. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 seconds in this stub, so time is the frame count times
        /// 0.02; Unity measures the real length of each frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get { return Engine.frame * deltaTime; } }
    }

    /// <summary>
    /// The Set methods and the acceleration setter are the host's: they stand for the keys, tilt
    /// and mouse of a device.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<string> keys = new HashSet<string>();
        static bool mouse, mouseDown, mouseUp;

        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(string name) { return keys.Contains(name); }
        /// <summary>
        /// The button argument is ignored, so every button reads as the one mouse button the host
        /// sets; Unity tells the buttons apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return mouseDown; }
        public static bool GetMouseButtonUp(int button) { return mouseUp; }

        public static void SetKey(string name, bool held)
        {
            if (held)
                keys.Add(name);
            else
                keys.Remove(name);
        }

        /// <summary>
        /// Down and Up read true only in the frame after the change.
        /// </summary>
        public static void SetMouseButton(bool held)
        {
            mouseDown = held && !mouse;
            mouseUp = !held && mouse;
            mouse = held;
        }

        internal static void EndFrame()
        {
            mouseDown = mouseUp = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    /// <summary>
    /// Ints, floats and strings by key, with 0, 0 and "" for a missing one. With FilePath set they
    /// are read from that text file at first use and written to it by Save; else they live in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string FilePath;
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (FilePath != null && File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] p = line.Split('\t');
                            if (p[1] == "int")
                                prefs[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
                            else if (p[1] == "float")
                                prefs[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
                            else
                                prefs[p[0]] = p[2];
                        }
                }
                return prefs;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetFloat(string key, float value) { Prefs[key] = value; }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static void DeleteKey(string key) { Prefs.Remove(key); }
        public static void DeleteAll() { Prefs.Clear(); }

        public static void Save()
        {
            if (FilePath == null)
                return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> p in Prefs)
            {
                string type = p.Value is int ? "int" : p.Value is float ? "float" : "string";
                lines.Add(p.Key + "\t" + type + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            // This stub only prints a line, which the crash test looks for in the captured output;
            // Unity makes a handheld device vibrate.
            Console.WriteLine("Handheld.Vibrate: the device vibrates");
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    /// <summary>
    /// Plain queries over the colliders' boxes; no bodies are moved.
    /// </summary>
    public static class Physics
    {
        /// <summary>
        /// The nearest collider whose box the ray enters within distance, leaving out colliders
        /// that hold the origin.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            float best = distance;
            foreach (Collider c in Engine.LiveColliders())
            {
                Vector3 min, max;
                c.Bounds(out min, out max);
                float near = 0, far = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                        inside = false;
                    if (direction[i] == 0)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i])
                            far = -1;
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                float length = direction.magnitude;
                if (!inside && near <= far && near * length <= best)
                {
                    best = near * length;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Engine.LiveColliders())
            {
                Vector3 min, max;
                c.Bounds(out min, out max);
                float d = 0;
                for (int i = 0; i < 3; i++)
                {
                    float gap = Math.Max(Math.Max(min[i] - position[i], position[i] - max[i]), 0);
                    d += gap * gap;
                }
                if (d <= radius * radius)
                    found.Add(c);
            }
            return found.ToArray();
        }
    }
}
