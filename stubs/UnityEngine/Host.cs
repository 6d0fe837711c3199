// Stand-in for the engine's player loop: the host API that the console player and the tests use
// to load scenes, run frames, give input and read what was drawn, played, opened and reached.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.SceneManagement
{
    public class Control
    {
        public string Kind, Caption, State;

        public override string ToString() => Kind + ": " + string.Join(" ", new[] { State, Caption }.Where(s => s != null));
    }

    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float at;
        }

        /// <summary>The scene now loaded.</summary>
        public static string Scene { get; private set; }

        /// <summary>The last frame's controls; input names them by their index here.</summary>
        public static readonly List<Control> Controls = new List<Control>();
        public static readonly List<string> Labels = new List<string>();
        public static readonly List<string> Played = new List<string>(), Opened = new List<string>(), Reached = new List<string>();

        internal static string pending;
        internal static System.Random random = new System.Random();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        static int frame, click = -1;
        static float clock;
        static KeyCode? key;
        static bool assembliesLoaded;

        public static void Seed(int seed) => random = new System.Random(seed);

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>Input for the next frame.</summary>
        public static void Click(int control) => click = control;

        public static void Type(int control, string text) => typed[control] = text;

        public static void Key(KeyCode code) => key = code;

        /// <summary>The index of the first control of the last frame with this caption, else -1.</summary>
        public static int Find(string caption) => Controls.FindIndex(c => c.Caption == caption);

        /// <summary>
        /// Drops the scene's objects and coroutines and starts the scene's script, found by the
        /// scene's name: itself, with "Code", without "Scene", or without "Scene" and with "Code".
        /// </summary>
        public static void Load(string scene)
        {
            pending = null;
            objects.Clear();
            routines.Clear();
            Scene = scene;
            Reached.Add(scene);
            string bare = scene.EndsWith("Scene") ? scene.Substring(0, scene.Length - 5) : scene;
            Type type = new[] { scene, scene + "Code", bare, bare + "Code" }.Select(FindScript).FirstOrDefault(t => t != null);
            if (type == null) return;
            var script = (MonoBehaviour)Activator.CreateInstance(type);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType == typeof(string)) f.SetValue(script, string.Empty);
                if (f.FieldType == typeof(GUISkin)) f.SetValue(script, new GUISkin());
                if (f.FieldType == typeof(Texture2D)) f.SetValue(script, new Texture2D(1, 1) { name = f.Name });
            }
            new GameObject().Attach(script);
            Call(script, "Start");
        }

        /// <summary>One frame: Update, the coroutines that are due, then OnGUI with this frame's input.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            clock += seconds;
            Time.deltaTime = seconds;
            foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && r.frame < frame && r.at <= clock) Resume(r);
            }
            Event.current = key == null ? new Event() : new Event { type = EventType.KeyDown, keyCode = key.Value };
            Controls.Clear();
            Labels.Clear();
            foreach (MonoBehaviour b in Behaviours()) Call(b, "OnGUI");
            click = -1;
            typed.Clear();
            key = null;
            if (pending != null) Load(pending);
        }

        /// <summary>
        /// A frame with the input, then one without, whose controls the next input names: the
        /// first may have changed the scene or what is drawn.
        /// </summary>
        public static void Step(float seconds)
        {
            Frame(seconds);
            Frame(0);
        }

        internal static void Add(GameObject o) => objects.Add(o);

        internal static Control Add(string kind, string caption, string state)
        {
            var c = new Control { Kind = kind, Caption = caption, State = state };
            Controls.Add(c);
            return c;
        }

        internal static bool Clicked(Control c) => Controls.IndexOf(c) == click;

        internal static string Typed(string kind, string value)
        {
            Control c = Add(kind, null, value);
            if (typed.TryGetValue(Controls.Count - 1, out string text)) c.State = text;
            return c.State;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        internal static void Call(Component c, string method)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Runs to the next yield: WaitForSeconds waits on the clock, anything else a frame.</summary>
        static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.at = r.body.Current is WaitForSeconds w ? clock + w.seconds : clock;
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        static Type FindScript(string name)
        {
            Type found = Scripts().FirstOrDefault(t => t.FullName == name);
            if (found != null || assembliesLoaded) return found;
            assembliesLoaded = true;
            foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try { Assembly.LoadFrom(dll); } catch (Exception) { }
            }
            return Scripts().FirstOrDefault(t => t.FullName == name);
        }

        static IEnumerable<Type> Scripts() =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return System.Type.EmptyTypes; }
            }).Where(t => t.IsSubclassOf(typeof(MonoBehaviour)));
    }
}
