// Stand-in for the rest of Unity's core API that the game's scripts call (values, assets, audio,
// animation, Resources, PlayerPrefs, Application, Screen, Input, Debug, Random): not Unity, only
// those members. Clips and art are blank placeholders named by their path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);

        public override string ToString() => FormattableString.Invariant($"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})");
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        /// <summary>The clip last played, until Stop; a clip is its name alone.</summary>
        public string Playing { get; private set; }

        public bool Play(string clip)
        {
            // Always returns true and records the name. Unity returns false when no clip of that
            // name exists.
            Playing = clip;
            return true;
        }

        public void Stop() => Playing = null;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public AudioClip LastShot { get; private set; }

        /// <summary>
        /// Only prints the clip name; no sound is played, unlike Unity.
        /// </summary>
        public void Play() => Engine.Print("music " + clip?.name);

        /// <summary>
        /// An empty body: nothing stops, unlike Unity, which stops playback.
        /// </summary>
        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip shot) => LastShot = shot;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite> art = new Dictionary<string, Sprite>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path) => Load(path, typeof(Object));

        static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)) && Engine.Prefab(path) is GameObject prefab)
                return prefab;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file != null) return new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            // Any path gives a blank sprite, kept per path, where Unity returns null for a missing
            // asset.
            if (type == typeof(Sprite))
            {
                if (!art.TryGetValue(path, out var blank)) art[path] = blank = new Sprite { name = path };
                return blank;
            }
            return null;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            var part = line.Split('\t');
                            values[part[1]] = part[0] == "i" ? (object)int.Parse(part[2], CultureInfo.InvariantCulture) : float.Parse(part[2], CultureInfo.InvariantCulture);
                        }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll() => Values.Clear();

        /// <summary>
        /// Writes a tab-separated text file in the data folder, in place of Unity's per-platform
        /// store.
        /// </summary>
        public static void Save() =>
            File.WriteAllLines(FilePath, Values.Select(p => (p.Value is int ? "i\t" : "f\t") + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Engine.DataPath);
                return Engine.DataPath;
            }
        }

        /// <summary>
        /// Only prints and sets a flag; the process keeps running, unlike Unity, which ends the
        /// player.
        /// </summary>
        public static void Quit()
        {
            Engine.Print("quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;

        /// <summary>
        /// Keeps the width alone and resizes nothing, unlike Unity.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Engine.Print($"screen {width}x{height}" + (fullscreen ? " fullscreen" : " windowed"));
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(string name) => Engine.Key == name;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log " + message);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;

        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }
}
