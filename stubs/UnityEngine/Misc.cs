// Stand-in for the rest of the engine that the scripts call: Time, Input, Application, Debug,
// Screen, PlayerPrefs (kept in a file), and plain components with no output device (Animator,
// AudioSource, renderers, particles, textures, GUI, Gizmos, Camera).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None, Space, Return, Escape, Backspace, Tab, LeftArrow, RightArrow, UpArrow, DownArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 acceleration { get; set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>Presses a key for the next frame, as the start's typed "key" command does.</summary>
        public static void PressKey(KeyCode key) { held.Add(key); down.Add(key); }
        internal static void EndFrame() { held.ExceptWith(down); down.Clear(); }
        internal static void Clear() { held.Clear(); down.Clear(); acceleration = Vector3.zero; }
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always LinuxPlayer here, whichever machine runs it.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string loadedLevelName => Engine.activeScene;
        public static void LoadLevel(string name) => Engine.LoadScene(name);
        public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadSceneAsync(name);
        public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed at false, while Unity gives true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) { Engine.errors.Add(message + ""); Console.WriteLine("Error: " + message); }
        /// <summary>
        /// Draws nothing, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, whatever the display.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>Kept in a file, as a device keeps them: PLAYERPREFS_FILE, else playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                        if (line.IndexOf('\t') is int i && i > 0) values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                return values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
        /// <summary>
        /// Every SetInt, SetString and DeleteAll rewrites the whole file at once, while Unity
        /// writes on PlayerPrefs.Save or on quitting.
        /// </summary>
        static void Save() => File.WriteAllLines(FilePath, Values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); Save(); }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); values = null; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<int, float> layers = new Dictionary<int, float>();
        /// <summary>The state last played on each layer.</summary>
        public readonly Dictionary<int, string> playing = new Dictionary<int, string>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetBool(string name, bool value) => bools[name] = value;
        /// <summary>A trigger reads as a set bool, as the engine's GetBool does for one.</summary>
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        /// <summary>
        /// The trigger stays set until SetBool clears it, since this stub has no transitions to use
        /// it up as Unity's do.
        /// </summary>
        public void SetTrigger(string name) => bools[name] = true;
        public void SetLayerWeight(int layer, float weight) => layers[layer] = weight;
        public float GetLayerWeight(int layer) => layers.TryGetValue(layer, out var v) ? v : 0f;
        public void Play(string state, int layer) => playing[layer] = state;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>The clips played with PlayOneShot, in order.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        /// <summary>
        /// isPlaying stays true until Stop, because no clip ever finishes here.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleSystem : Component { }

    public enum TextureWrapMode { Repeat, Clamp }
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public TextureWrapMode wrapMode;
        /// <summary>
        /// The size is ignored and SetPixel keeps no pixels.
        /// </summary>
        public Texture2D(int width, int height) { }
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
    }

    public static class GUI
    {
        public static Color color;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main =>
            Engine.objects.Where(go => go.tag == "MainCamera" && !go.isAsset && go.activeInHierarchy)
                  .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }
}
