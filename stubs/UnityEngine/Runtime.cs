// Stand-in for the Unity engine (UnityEngine): time, device, application, log and PlayerPrefs, and
// what a renderer or audio device would use, kept as plain state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static float _deltaTime;
        internal static bool _inFixedStep;

        /// <summary>
        /// Scaled seconds of this frame; inside FixedUpdate, the fixed step.
        /// </summary>
        public static float deltaTime => _inFixedStep ? fixedDeltaTime : _deltaTime;
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Input
    {
        /// <summary>
        /// The device's tilt; the host's part sets it.
        /// </summary>
        public static Vector3 acceleration { get; set; }
    }

    public static class Application
    {
        /// <summary>
        /// Every URL opened, in order.
        /// </summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        public static string bundleIdentifier { get; set; } = "com.Company.ProductName";

        /// <summary>
        /// UNITY_PERSISTENT_DATA_PATH points it elsewhere, so that each test and run can have its own.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            OpenedURLs.Add(url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Social
    {
        public static int AchievementsUIShown { get; private set; }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements UI shown");
            AchievementsUIShown++;
        }
    }

    /// <summary>
    /// Kept in a file in persistentDataPath by Save, so that it survives a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values;
        static string _file;

        static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    _file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                    _values = new Dictionary<string, object>();
                    if (File.Exists(_file))
                        foreach (var line in File.ReadAllLines(_file).Select(l => l.Split('\t')))
                            _values[line[1]] = line[0] == "i" ? int.Parse(line[2], CultureInfo.InvariantCulture) : (object)float.Parse(line[2], CultureInfo.InvariantCulture);
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void Save()
        {
            if (_values != null)
                File.WriteAllLines(_file, _values.Select(p => (p.Value is int ? "i\t" : "f\t") + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        internal static void Unload()
        {
            Save();
            _values = null;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class MeshRenderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    /// <summary>
    /// Plays nothing; records what it was asked to play.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }
        public int PlayCount { get; private set; }
        public int OneShotCount { get; private set; }

        public void Play()
        {
            isPlaying = true;
            PlayCount++;
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => OneShotCount++;
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    /// <summary>
    /// No simulation: keeps a velocity and moves its transform by it each fixed step. Contacts are
    /// not detected; the host's part sends the trigger and collision messages.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;

        /// <summary>
        /// With a mass of 1: a force or acceleration acts over one fixed step, an impulse or
        /// velocity change at once.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += force * (mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1);
        }

        internal void Step(float deltaTime)
        {
            if (useGravity)
                velocity += new Vector3(0, -9.81f, 0) * deltaTime;
            transform.position += velocity * deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
    }
}
