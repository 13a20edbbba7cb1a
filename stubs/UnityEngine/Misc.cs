// Stand-in for the Unity engine's services: Time, Input, Debug, Application, Screen, QualitySettings,
// SystemInfo, PlayerPrefs (a file in the data folder), audio (no sound device: sources keep what they
// played), Texture2D (blank pixels, real PNG encoding) and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt) { frameCount++; deltaTime = dt * timeScale; time += deltaTime; }
        internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1; }
    }

    public enum KeyCode { None, Escape, K, Space }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Keys and the pointer are set by the host: a pressed key is down for one frame and
    /// up the next; the pointer is a single touch.</summary>
    public static class Input
    {
        static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();
        static bool touching;
        static int touchFrame, releaseFrame = -1;
        public static Vector3 mousePosition;

        /// <summary>
        /// Unity's GetKey is true for as long as the key is held; here a pressed key counts for
        /// exactly one frame, so GetKey and GetKeyDown agree.
        /// </summary>
        public static bool GetKey(KeyCode key) => pressed.TryGetValue(key, out int f) && f == Time.frameCount;
        public static bool GetKeyDown(KeyCode key) => GetKey(key);
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k);
        /// <summary>
        /// True in the frame after the press, since the stub releases every key one frame after it
        /// goes down.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => pressed.TryGetValue(key, out int f) && f == Time.frameCount - 1;

        public static int touchCount => touching || releaseFrame == Time.frameCount ? 1 : 0;
        /// <summary>
        /// The phase is only Began, Stationary or Ended, never Moved, and the index is ignored
        /// because there is at most one touch.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch
        {
            position = mousePosition,
            phase = releaseFrame == Time.frameCount ? TouchPhase.Ended : touchFrame == Time.frameCount ? TouchPhase.Began : TouchPhase.Stationary
        };

        /// <summary>Host: the key goes down in the next frame and up in the one after.</summary>
        public static void PressKey(KeyCode key) => pressed[key] = Time.frameCount + 1;
        /// <summary>Host: the pointer goes down or up at a screen position in the next frame.</summary>
        public static void Pointer(Vector3 position, bool down)
        {
            mousePosition = position;
            if (down) { touching = true; touchFrame = Time.frameCount + 1; }
            else { touching = false; releaseFrame = Time.frameCount + 1; }
        }
        internal static void Reset() { pressed.Clear(); touching = false; releaseFrame = -1; mousePosition = Vector3.zero; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message)
        {
            Host.Errors.Add(message?.ToString());
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static string identifier = "";
        /// <summary>The data folder: PlayerPrefs and the files the game writes are kept here.</summary>
        public static string persistentDataPath = Path.Combine(Environment.CurrentDirectory, "data");
        public static string dataPath => Path.Combine(persistentDataPath, "Assets");
        public static readonly List<string> openedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Console.WriteLine("Opening " + url);
        }

        public static AsyncOperation LoadLevelAsync(int index) => SceneManagement.SceneManager.LoadSceneAsync(index);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed here; Unity reports the real window or screen size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class QualitySettings
    {
        public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        static int level = names.Length - 1;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class SystemInfo
    {
        /// <summary>This machine's memory in megabytes.</summary>
        public static int systemMemorySize
        {
            get
            {
                var line = File.Exists("/proc/meminfo") ? File.ReadLines("/proc/meminfo").FirstOrDefault(l => l.StartsWith("MemTotal:")) : null;
                return line != null ? (int)(long.Parse(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)[1]) / 1024)
                    : (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
            }
        }
    }

    /// <summary>Kept in playerprefs.json in Application.persistentDataPath, written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != persistentFile)
                {
                    loadedFrom = persistentFile;
                    values = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }
        static string persistentFile => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        public static bool HasKey(string key) => Values.ContainsKey(key);
        /// <summary>
        /// Every value is kept as a string, so a key set by SetString with non-digits makes
        /// int.Parse throw here, where Unity keeps types apart and returns the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
        /// <summary>
        /// Only this call writes the file; Unity also saves on a normal quit, so here any change
        /// not followed by Save is lost when the process ends.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(persistentFile, JsonSerializer.Serialize(Values));
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>No sound device: a source keeps the clips it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, playOnAwake = true;
        public float spatialBlend;
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void Play() { if (clip) played.Add(clip); }
        public void PlayOneShot(AudioClip c) { if (c) played.Add(c); }
    }

    public enum TextureFormat { RGB24 }

    /// <summary>There is no renderer, so read pixels are black; EncodeToPNG writes a real PNG.</summary>
    public class Texture2D : Object
    {
        readonly int width, height;
        byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>
        /// Ignores the source rectangle and destination and clears to black, unlike Unity, which
        /// copies from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) => pixels = new byte[width * height * 3];
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                raw.Write(pixels, y * width * 3, width * 3);
            }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, width); BigEndian(header, 4, height);
            header[8] = 8; header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[4];
            BigEndian(b, 0, data.Length); s.Write(b);
            var typed = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(typed);
            uint crc = 0xFFFFFFFF;
            foreach (var x in typed)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(b, 0, (int)~crc); s.Write(b);
        }
    }

    public class AsyncOperation
    {
        internal int buildIndex;
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>A load finishes over a few frames (progress climbs to 1), then every object not kept
    /// across scenes is destroyed and the host's builder for the build index makes the new scene.</summary>
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Host.LoadAsync(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
    }
}
