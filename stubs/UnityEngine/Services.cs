// Stand-in for the Unity engine's services: Resources, PlayerPrefs, Application, WWW, Time, Input, Physics, devices, audio and assets (not the real engine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer, PS3, XBOX360, WP8Player, BlackBerryPlayer, TizenPlayer }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum TouchScreenKeyboardType { Default }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine("[Log] " + message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[Error] " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("[Exception] " + e); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)Player.clock.Elapsed.TotalSeconds; } }
    }

    /// <summary>Keys, mouse button 0 and pointer as the typed commands set them; one-frame states clear after each frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool held, down, up;
        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled { get; set; }
        public static bool anyKey { get { return keys.Count > 0 || held; } }
        public static bool GetKey(KeyCode k) { return keys.Contains(k); }
        /// <summary>
        /// True for every key the typed commands set this frame, the same as GetKey; in Unity
        /// GetKeyDown is true only on the frame the key goes down, while GetKey stays true as long
        /// as it is held.
        /// </summary>
        public static bool GetKeyDown(KeyCode k) { return keys.Contains(k); }
        public static bool GetMouseButton(int b) { return b == 0 && held; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && down; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && up; }
        public static int touchCount { get { return 0; } }
        /// <summary>
        /// Always empty in this stub; Unity returns the characters typed during the frame.
        /// </summary>
        public static string inputString { get { return ""; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static int accelerationEventCount { get { return 0; } }
        internal static void EndFrame() { keys.Clear(); down = up = false; }
    }

    public class TouchScreenKeyboard
    {
        public bool active { get; set; }
        public bool done { get; set; }
        public string text { get; set; }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection)
        {
            // The keyboard type and autocorrection are ignored, and done changes only when
            // something sets it.
            return new TouchScreenKeyboard { text = text, active = true };
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; }
        /// <summary>
        /// The fullscreen flag is ignored; only width and height change.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        /// <summary>Derived from the data folder, so clients side by side differ.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Application.persistentDataPath))).ToLowerInvariant(); }
        }
    }

    public static class Handheld
    {
        public static int vibrateCount;
        public static void Vibrate() { vibrateCount++; Console.Error.WriteLine("Vibrate"); }
    }

    public static class Application
    {
        static string dataPath;
        /// <summary>The client's data folder (made on setting); ./player-data unless the start sets it.</summary>
        public static string persistentDataPath
        {
            get { if (dataPath == null) persistentDataPath = "player-data"; return dataPath; }
            set { dataPath = Path.GetFullPath(value); Directory.CreateDirectory(dataPath); }
        }
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        /// <summary>Sends OnApplicationQuit to every live component, then ends the player loop.</summary>
        public static void Quit()
        {
            if (Player.quitRequested) return;
            foreach (Component c in Player.all.ToArray()) if (c && c.awoken) Player.Send(c, "OnApplicationQuit");
            Player.quitRequested = true;
        }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        /// <summary>
        /// Writes an empty file, unlike Unity, which saves a PNG of the rendered screen.
        /// </summary>
        public static void CaptureScreenshot(string filename) { File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[0]); }
    }

    /// <summary>Saved as JSON in persistentDataPath/PlayerPrefs.txt on every change; values keep their kind (i, f, s prefix).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Data
        {
            get
            {
                if (prefs != null) return prefs;
                string f = File();
                prefs = System.IO.File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(f)) : new Dictionary<string, string>();
                return prefs;
            }
        }
        static string File() { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        static void Put(string key, string v) { Data[key] = v; Save(); }
        static string Get(string key, char kind) { return Data.TryGetValue(key, out string v) && v[0] == kind ? v.Substring(1) : null; }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save() { System.IO.File.WriteAllText(File(), JsonSerializer.Serialize(Data)); }
        public static void SetInt(string key, int value) { Put(key, "i" + value); }
        public static void SetFloat(string key, float value) { Put(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Put(key, "s" + value); }
        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
        public override string ToString() { return text; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }
    public class Material : Object
    {
        public int renderQueue = 3000;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] exts = { "xml", "txt", "json", "bytes" };

        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>A text file under the output's Resources folder as a TextAsset, else a blank placeholder of the asked kind (cached per path).</summary>
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type;
            if (cache.TryGetValue(key, out Object o) && o) return o;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            foreach (string ext in exts)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + "." + ext);
                if ((type == null || type.IsAssignableFrom(typeof(TextAsset))) && File.Exists(file))
                    return cache[key] = new TextAsset { name = name, text = File.ReadAllText(file), bytes = File.ReadAllBytes(file) };
            }
            // A path with no text file gives a blank placeholder here, while Unity's
            // Resources.Load returns null when no asset exists at the path.
            if (type != null && typeof(Component).IsAssignableFrom(type))
                o = new GameObject(name, true).AddComponent(type);
            else if (type == typeof(Texture) || type == typeof(Texture2D) || type == null && path.StartsWith("Textures/"))
                o = new Texture2D { name = name };
            else if (type == typeof(AudioClip) || type == null && path.StartsWith("Audio/"))
                o = new AudioClip { name = name, length = 3f }; // a few seconds of silence
            else if (type == null || type == typeof(GameObject) || type == typeof(Object))
                o = new GameObject(name, true);
            else return null;
            return cache[key] = o;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
    }

    /// <summary>Real HTTP on a background task (POST of the form's fields when given); WWW_HOSTS maps named hosts to local ones over plain http.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        static Dictionary<string, string> hosts;
        volatile bool done;
        string err;
        byte[] data = new byte[0];

        public string url { get; }
        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    Uri u = Map(url);
                    HttpResponseMessage r = form == null ? await http.GetAsync(u) : await http.PostAsync(u, new FormUrlEncodedContent(form.fields));
                    data = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { err = e.Message; }
                done = true;
            });
        }

        internal static Uri Map(string url)
        {
            if (hosts == null)
            {
                Dictionary<string, string> h = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string pair in (Environment.GetEnvironmentVariable("WWW_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = pair.Split('=', 2);
                    if (kv.Length == 2) h[kv[0].Trim()] = kv[1].Trim();
                }
                hosts = h;
            }
            Uri u = new Uri(url);
            return hosts.TryGetValue(u.Host, out string to) ? new Uri("http://" + to + u.PathAndQuery) : u;
        }

        public bool isDone { get { return done; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return data; } }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        /// <summary>
        /// A new empty texture named by the URL on each read, not an image decoded from the
        /// downloaded bytes as in Unity.
        /// </summary>
        public Texture2D texture { get { return new Texture2D { name = url }; } }
        /// <summary>
        /// Does nothing here, so a running request goes on; Unity's Dispose stops an unfinished
        /// download.
        /// </summary>
        public void Dispose() { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>True while the typed pointer is over an object; the hit is that object's collider.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            GameObject g = Player.hover;
            // The ray and maxDistance are ignored: the hit is whatever object the pointer hovers,
            // and it counts even without a Collider, leaving hitInfo.collider null, whereas Unity
            // casts the ray against colliders only.
            if (!g || !g.activeInHierarchy) return false;
            hitInfo.collider = g.GetComponent<Collider>();
            return true;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Starts at the screen point itself and points along +z, ignoring the camera's position
        /// and projection, unlike Unity, which projects the point through the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }

    public class Renderer : Component
    {
        Material mMaterial;
        public Material sharedMaterial { get { return mMaterial ?? (mMaterial = new Material { name = name }); } set { mMaterial = value; } }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool mute, loop;
        bool playing;
        float startTime;
        /// <summary>Until Stop, or, unless it loops, until the clip's end.</summary>
        public bool isPlaying { get { return playing && (loop || clip && Time.time < startTime + clip.length); } }
        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }
        readonly List<string> shots = new List<string>();
        int shotFrame;
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (shotFrame != Time.frameCount) shots.Clear();
            shotFrame = Time.frameCount;
            shots.Add(FormattableString.Invariant($"{clip.name} at {volume * volumeScale}{(mute ? " muted" : "")}"));
            Debug.Log("plays " + shots[^1]);
        }
        /// <summary>What `show` prints: the clip, playing or not, its volume, mute and loop, and the one-shots of the latest frame that had any.</summary>
        public string text => FormattableString.Invariant($"{(clip ? clip.name : "-")} {(isPlaying ? "playing" : "stopped")}{(loop ? " loop" : "")} volume {volume}{(mute ? " muted" : "")}")
            + (shots.Count > 0 ? ", last " + string.Join(", ", shots) : "");
    }
}
