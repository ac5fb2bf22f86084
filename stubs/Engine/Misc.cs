// Stand-in for the rest of Unity's runtime (UnityEngine, UnityEngine.SceneManagement): log, application, time,
// input set by the host, PlayerPrefs in a file, scene loading, plain box physics, sound and WWW over HTTP.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum SystemLanguage { English, French, German, Polish, Unknown }

    public enum KeyCode { None, Escape }

    public static class Debug
    {
        /// A development build unless a test says otherwise.
        public static bool isDebugBuild { get; set; } = true;
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    public static class Application
    {
        public static bool isEditor => false;

        // The system's culture, as LANG sets it.
        public static SystemLanguage systemLanguage
        {
            get
            {
                var c = CultureInfo.CurrentUICulture;
                while (!c.IsNeutralCulture && c.Parent != c) c = c.Parent;
                return Enum.TryParse(c.EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Only sets Engine.QuitRequested for the host to act on. A Unity player quits.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, where Unity reports the real window or display.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Time
    {
        /// <summary>
        /// Returns the host's Engine.Step, not the measured length of the last frame as in Unity.
        /// </summary>
        public static float deltaTime => Engine.Step;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        static KeyCode key;
        static bool down, up;
        public static Vector3 mousePosition { get; private set; }
        public static bool GetKey(KeyCode k) => k == key;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        /// The host's input for the next frame.
        public static void Set(KeyCode held, bool fingerDown, bool fingerUp, Vector3 position)
        {
            key = held;
            down = fingerDown;
            up = fingerUp;
            mousePosition = position;
        }

        internal static void Clear() { key = KeyCode.None; down = up = false; }
    }

    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        /// <summary>
        /// A key stored with SetString is parsed as a number here, so text that is not an integer
        /// throws. Unity keeps the types apart and returns the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void Save() => System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));
        public static void DeleteAll() => Values.Clear();
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0.9f;
    }

    public class WaitForSeconds
    {
        internal readonly float until;
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Rigidbody : Component { }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    /// Plain physics: boxes aligned with the axes at their object's position.
    public static class Physics
    {
        internal static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Boxes() => Engine.ActiveObjects().SelectMany(g => g.GetComponents<BoxCollider>()).ToList();

        static bool Overlap(BoxCollider b, Vector3 center, Vector3 half)
        {
            var p = b.transform.position + b.center;
            var s = b.size * 0.5f;
            return Math.Abs(p.x - center.x) < s.x + half.x && Math.Abs(p.y - center.y) < s.y + half.y && Math.Abs(p.z - center.z) < s.z + half.z;
        }

        public static bool CheckBox(Vector3 center, Vector3 halfExtents) => Boxes().Any(b => Overlap(b, center, halfExtents));

        // A body's box that starts to overlap another box: both objects get OnCollisionEnter.
        internal static void Step()
        {
            var boxes = Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            var started = new List<(BoxCollider, BoxCollider)>();
            foreach (var a in boxes.Where(a => a.GetComponent<Rigidbody>() != null))
                foreach (var b in boxes.Where(b => b.gameObject != a.gameObject && Overlap(b, a.transform.position + a.center, a.size * 0.5f)))
                    if (!now.Contains((b, a)) && now.Add((a, b)) && !contacts.Contains((a, b)) && !contacts.Contains((b, a)))
                        started.Add((a, b));
            contacts = now;
            foreach (var (a, b) in started)
            {
                if (a == null || b == null) continue;
                Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                if (a != null && b != null) Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
            }
        }
    }

    /// No clips are played here.
    public class Animation : Behaviour
    {
        public void Stop() { }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true until Stop is called, while Unity clears it when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// Particles are not simulated.
    public class ParticleSystem : Component
    {
        public void Emit(int count) { }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
    }

    /// GET, or a form POST, over HTTP; done when the answer or the failure has come.
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<(string text, string error)> request;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form) { request = Send(url, form); }

        static async Task<(string, string)> Send(string url, WWWForm form)
        {
            try
            {
                using var r = form == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(form.fields));
                var body = await r.Content.ReadAsStringAsync();
                return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
            }
            catch (Exception e) { return (string.Empty, e.Message); }
        }

        // While the answer is pending, a frame lasts its real 1/30 s, as on a device.
        public bool isDone => request.Wait(TimeSpan.FromSeconds(Time.deltaTime));
        public string text => request.Result.text;
        public string error => request.Result.error;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(Engine.SceneAt(sceneBuildIndex));

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.RequestLoad(sceneName);
            return Engine.pendingOperation = new AsyncOperation();
        }
    }
}
