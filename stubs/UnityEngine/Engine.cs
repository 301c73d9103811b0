// Stand-in for the Unity engine (not the engine itself): the player loop that runs the scripts.
// The host (the start and the tests) registers scenes, loads one and runs its frames; time is
// simulated, 0.02 s a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroying = new List<(Object, float)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static bool loading;
        internal static string levelToLoad;

        /// <summary>Set by Application.Quit: the host stops running frames.</summary>
        public static bool quit { get; internal set; }

        /// <summary>Every object that is not destroyed, in the order they were made.</summary>
        public static GameObject[] Live() { return objects.ToArray(); }

        public static void Register(string sceneName, Action build) { scenes[sceneName] = build; }

        /// <summary>Destroys every object, then builds the scene; Awake and OnEnable run once it is whole.</summary>
        public static void Load(string sceneName)
        {
            levelToLoad = null;
            quit = false;
            while (objects.Count > 0)
                foreach (GameObject o in Live())
                    DestroyNow(o);
            destroying.Clear();
            routines.Clear();
            contacts.Clear();
            loading = true;
            try { scenes[sceneName](); }
            finally { loading = false; }
            foreach (GameObject o in Live())
                Sync(o, false);
        }

        /// <summary>Runs frames for that many seconds of unscaled time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02) && !quit; i++)
                Frame();
        }

        /// <summary>Presses a key: Input.GetKeyDown sees it in the next frame.</summary>
        public static void Press(KeyCode key) { pressed.Add(key); }

        public static void Frame()
        {
            Time.Advance();
            down = pressed;
            pressed = new HashSet<KeyCode>();
            RunStarts();
            // Here one FixedUpdate and one physics step run each frame while time runs, whatever
            // the time scale; Unity runs as many fixed steps as scaled time has passed, which may
            // be none or several in a frame.
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics();
            }
            RunStarts();
            Each("Update");
            foreach (Routine r in routines.ToArray())
                if (!r.done && Time.frameCount > r.frame && (r.realtime ? Time.real : Time.now) >= r.until - 1e-4)
                    Advance(r);
            routines.RemoveAll(r => r.done);
            Each("LateUpdate");
            var due = destroying.Where(d => Time.time >= d.time - 1e-4).ToList();
            destroying.RemoveAll(due.Contains);
            foreach (var d in due)
                DestroyNow(d.obj);
            if (levelToLoad != null)
            {
                Load(levelToLoad);
                // As in the engine, a loaded scene's scripts start before the player can tap.
                RunStarts();
            }
        }

        internal static bool KeyDown(KeyCode key) { return down.Contains(key); }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                methods[(type, name)] = method;
            }
            return method;
        }

        /// <summary>Calls a script's callback by name, whatever its access; what it throws is printed.</summary>
        static void Call(Component c, string name, object arg = null)
        {
            MethodInfo method = Method(c.GetType(), name);
            try
            {
                method?.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (GameObject o in Live())
                    foreach (Component c in o.components.ToArray())
                        if (c.live && !c.started)
                        {
                            c.started = any = true;
                            Call(c, "Start");
                        }
            }
        }

        static void Each(string callback)
        {
            foreach (GameObject o in Live())
                foreach (Component c in o.components.ToArray())
                    if (c.live && c.started)
                        Call(c, callback);
        }

        /// <summary>Brings each script's Awake, OnEnable and OnDisable in line with its object's state.</summary>
        internal static void Sync(GameObject go, bool children = true)
        {
            foreach (Component c in go.components.ToArray())
            {
                bool want = !loading && !c.destroyed && go.activeInHierarchy && (!(c is Behaviour b) || b.enabledValue);
                if (want && !c.live)
                {
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        Call(c, "Awake");
                    }
                    c.live = true;
                    Call(c, "OnEnable");
                }
                else if (!want && c.live)
                {
                    c.live = false;
                    Call(c, "OnDisable");
                    if (!go.activeInHierarchy || c.destroyed)
                        foreach (Routine r in routines.Where(r => r.owner == c))
                            r.done = true;
                }
            }
            if (children)
                foreach (Transform child in go.transform.children.ToArray())
                    Sync(child.gameObject);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                void Collect(Transform t)
                {
                    all.Add(t.gameObject);
                    t.children.ForEach(Collect);
                }
                Collect(go.transform);
                all.ForEach(o => o.destroyed = true);
                Sync(go);
                foreach (GameObject o in all)
                {
                    objects.Remove(o);
                    o.components.ForEach(c => c.destroyed = true);
                }
                go.transform.parentValue?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                Sync(c.gameObject, false);
                c.gameObject.components.Remove(c);
            }
        }

        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            Sync(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelfValue };
            Transform from = source.transform;
            var to = (Transform)Activator.CreateInstance(from.GetType());
            to.gameObject = copy;
            copy.components[0] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            to.parentValue = parent;
            parent?.children.Add(to);
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.components.Skip(1))
            {
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(component);
                map[c] = component;
            }
            foreach (Transform child in from.children)
                Clone(child.gameObject, to, map);
            return copy;
        }

        /// <summary>
        /// Fields that point into the original's hierarchy point at the copy's own parts; arrays
        /// and lists are the copy's own; other references are shared.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field declared by the script's own types is copied, private and
            // unserializable ones too, whereas Unity's Instantiate copies only serialized fields
            // and leaves the rest at their initial values.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, MapValue(f.GetValue(from), map));
            if (from is Behaviour b)
                ((Behaviour)to).enabledValue = b.enabledValue;
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(MapValue(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Moves the rigidbodies, then sends OnCollisionEnter to both objects of each pair of
        /// active colliders that has started to overlap.
        /// </summary>
        static void Physics()
        {
            GameObject[] active = Live().Where(o => o.activeInHierarchy).ToArray();
            foreach (Rigidbody body in active.SelectMany(o => o.components.OfType<Rigidbody>()))
                body.Step(Time.deltaTime);
            // Colliders have no enabled flag in this stub, so every collider on an active object
            // takes part, unlike Unity, which leaves disabled colliders out.
            Collider[] colliders = active.SelectMany(o => o.components.OfType<Collider>()).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider a, Collider b)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    // Any overlapping pair counts here, with or without a Rigidbody, and only the
                    // start of contact is reported; Unity needs a Rigidbody on at least one side
                    // and also sends stay and exit messages.
                    if (colliders[i].Overlaps(colliders[j]) && now.Add(pair) && !contacts.Contains(pair))
                        entered.Add(pair);
                }
            contacts = now;
            foreach (var (a, b) in entered)
            {
                Send(a, b);
                Send(b, a);
            }
        }

        static void Send(Collider self, Collider other)
        {
            // Only live scripts get the message here, while Unity also sends collision messages to
            // disabled MonoBehaviours.
            foreach (Component c in self.gameObject.components.ToArray())
                if (c.live)
                    Call(c, "OnCollisionEnter", new Collision(other));
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var r = new Routine { owner = owner, routine = routine, name = name };
            routines.Add(r);
            Advance(r);
        }

        /// <summary>Runs a routine to its next yield and notes what it waits for.</summary>
        static void Advance(Routine r)
        {
            try
            {
                if (!r.routine.MoveNext())
                {
                    r.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                r.done = true;
                return;
            }
            r.frame = Time.frameCount;
            r.realtime = false;
            r.until = 0;
            if (r.routine.Current is WaitForSeconds wait)
                r.until = Time.now + wait.seconds;
            else if (r.routine.Current is WaitForSecondsRealtime realtimeWait)
            {
                r.realtime = true;
                r.until = Time.real + realtimeWait.seconds;
            }
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string name;
            public int frame;
            public double until;
            public bool realtime, done;
        }
    }

    public static class Time
    {
        internal static double now, real;
        internal static int frameCount;

        /// <summary>Each frame is 0.02 s times this: at 0 game time stands still.</summary>
        public static float timeScale = 1;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }

        internal static void Advance()
        {
            deltaTime = 0.02f * timeScale;
            now += deltaTime;
            real += 0.02;
            frameCount++;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        /// <summary>The game is built for Android; the host may set another platform.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        /// <summary>At the end of the frame, destroys every object and builds the named scene.</summary>
        public static void LoadLevel(string name) { Engine.levelToLoad = name; }

        public static void Quit() { Engine.quit = true; }

        /// <summary>
        /// Only prints the address, where Unity hands it to the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.KeyDown(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum KeyCode { Escape }

    public enum RuntimePlatform { Android, IPhonePlayer }
}
