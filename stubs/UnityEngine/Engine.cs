// Stand-in for the game engine (UnityEngine): only the members the scripts call, doing the
// engine's part for the host in Host.cs, which the console player and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // A GameObject passed here stays in place and a component goes at once; Unity also
            // destroys GameObjects, and only after the current update.
            if (obj is Component c) c.gameObject.components.Remove(c);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() where T : Component => gameObject.components.OfType<T>().ToArray();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void StopAllCoroutines() => Host.StopCoroutines(this);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject() => Host.Add(this);

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour) Host.Call(c, "Awake");
            return c;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0, 1);
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) => pixels = new Color[width * height];

        public void SetPixels(Color[] colors) => colors.CopyTo(pixels, 0);

        /// <summary>
        /// This does nothing; in Unity, Apply uploads the set pixels to the graphics card.
        /// </summary>
        public void Apply() { }
    }

    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5 }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public bool wordWrap, richText;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle(), toggle = new GUIStyle(), textField = new GUIStyle(), label = new GUIStyle();
        public GUIStyle[] customStyles = Enumerable.Range(0, 6).Select(i => new GUIStyle()).ToArray();
    }

    /// <summary>Each control is recorded for the host; input for the next frame names it by number.</summary>
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin = new GUISkin();

        /// <summary>
        /// Only the text is kept, with null as empty; position and style are ignored and nothing is
        /// drawn, unlike Unity.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Host.Labels.Add(text ?? string.Empty);

        public static bool Button(Rect position, string text) => Host.Clicked(Host.Add("button", text, null));

        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);

        public static bool Button(Rect position, Texture image) => Button(position, image?.name ?? string.Empty);

        public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, image);

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            Control c = Host.Add("toggle", text, null);
            bool ticked = Host.Clicked(c) ? !value : value;
            c.State = ticked ? "[x]" : "[ ]";
            return ticked;
        }

        public static string TextField(Rect position, string text, GUIStyle style) => Host.Typed("field", text);

        public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style)
        {
            string typed = Host.Typed("password", password);
            Host.Controls[Host.Controls.Count - 1].State = new string(maskChar, typed.Length);
            return typed;
        }

        /// <summary>
        /// This draws nothing, unlike Unity.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            // The window's contents run at once and the rect comes back unchanged; Unity draws a
            // window frame and can return a moved rect.
            func(id);
            return clientRect;
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// The GUI matrix is left as it is; Unity scales what is drawn after this call.
        /// </summary>
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
    }

    public enum EventType { KeyDown = 4, keyDown = 4 }

    public enum KeyCode { Return = 13, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, F10 = 291 }

    public class Event
    {
        public static Event current = new Event();
        public EventType type;
        public KeyCode keyCode;
        public bool command, control;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        static readonly string folder = AppContext.BaseDirectory.TrimEnd('/', '\\');

        /// <summary>
        /// iPhone and Android are never reported here, unlike Unity on those devices.
        /// </summary>
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static string dataPath => folder + "/Data";

        public static string persistentDataPath => folder + "/Persistent";

        /// <summary>The switch happens at the end of the frame.</summary>
        public static void LoadLevel(string name) => Host.pending = name;

        public static void CancelQuit() { }

        /// <summary>
        /// The URL is recorded, not opened in a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Host.Opened.Add(url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the program ends; Unity keeps them between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static void SetString(string key, string value) => values[key] = value;

        public static string GetString(string key) => values.TryGetValue(key, out string v) ? v : string.Empty;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));

        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    /// <summary>
    /// Posts the form at once and waits for the answer. SERVER_BASE, when set, takes the place of
    /// the URL's scheme, host and port.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string error;
        public string text = string.Empty;

        public WWW(string url, WWWForm form)
        {
            string serverBase = Environment.GetEnvironmentVariable("SERVER_BASE");
            if (!string.IsNullOrEmpty(serverBase)) url = serverBase.TrimEnd('/') + new Uri(url).PathAndQuery;
            try
            {
                HttpResponseMessage answer = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
                text = answer.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        /// <summary>
        /// The clip name is recorded and no sound plays.
        /// </summary>
        public void Play() => Host.Played.Add(clip?.name);
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>A .txt file under Resources/ beside the program, else a blank clip.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
            // Unity returns null when no asset exists at the path.
            return new AudioClip { name = path };
        }
    }

    public static class Random
    {
        public static int Range(int min, int max) => max <= min ? min : Host.random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : Component
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }
}
