// Stand-in for the engine (UnityEngine): the player loop. It loads scenes, wakes objects, calls the scripts'
// messages by name (Awake, OnEnable, Start, Update, FixedUpdate, OnDisable, ...), runs Invoke and coroutines on the
// frame clock, and destroys objects at the end of the frame. `Engine` holds the few members the host drives it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const float FixedStep = 0.02f;

        static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        internal static Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
        static List<GameObject> s_roots = new List<GameObject>();
        static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static List<Collider> s_colliders = new List<Collider>();
        internal static List<Rigidbody> s_bodies = new List<Rigidbody>();
        static List<(MonoBehaviour target, string method, float due)> s_invokes = new List<(MonoBehaviour, string, float)>();
        static List<Coroutine> s_coroutines = new List<Coroutine>();
        static List<(Object obj, float due)> s_destroys = new List<(Object, float)>();
        static Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<KeyCode> s_keysPending = new HashSet<KeyCode>();
        static int s_building;
        static int s_frame;
        static float s_fixedAccum;
        static bool s_prevHeld;
        internal static string s_pendingLevel;

        /// <summary>The screen is pressed; a press and a release show as GetMouseButtonDown / Up.</summary>
        public static bool mouseHeld;
        public static Vector3 mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        public static bool QuitRequested { get; internal set; }

        /// <summary>Exceptions the scripts threw from their messages; the engine logs them and goes on.</summary>
        public static List<Exception> Errors = new List<Exception>();

        public static List<GameObject> Roots => s_roots;

        public static void RegisterScene(string name, Action build) => s_scenes[name] = build;
        public static void RegisterResource(string path, Object asset) => s_resources[path] = asset;
        public static GameObject Prefab(string name, Func<GameObject> build) => new GameObject(name, build);
        public static void KeyUp(KeyCode key) => s_keysPending.Add(key);

        public static GameObject FindPath(string path)
        {
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            GameObject root = s_roots.Find(r => r.name == first);
            if (root == null || slash < 0)
                return root;
            return root.transform.Find(path.Substring(slash + 1))?.gameObject;
        }

        internal static GameObject FindActive(string name)
        {
            foreach (GameObject root in s_roots.ToArray())
            {
                GameObject found = FindActive(root, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        static GameObject FindActive(GameObject go, string name)
        {
            if (!go.activeInHierarchy)
                return null;
            if (go.name == name)
                return go;
            foreach (Transform child in go.transform)
            {
                GameObject found = FindActive(child.gameObject, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        // ---- scenes and objects ----

        public static void LoadScene(string name)
        {
            foreach (GameObject root in s_roots.ToArray())
                if (!root.m_dontDestroy)
                    DestroyNow(root);
            s_building++;
            try
            {
                s_scenes[name]();
            }
            finally
            {
                s_building--;
            }
            foreach (GameObject root in s_roots.ToArray())
                if (root.activeInHierarchy)
                    Activate(root);
        }

        internal static bool InScene(GameObject go) => go.m_builder == null;

        internal static void Created(GameObject go) => s_roots.Add(go);

        internal static void Added(Component c)
        {
            if (c is Collider col)
                s_colliders.Add(col);
            if (c is Rigidbody body)
                s_bodies.Add(body);
            if (c is MonoBehaviour mb)
            {
                s_behaviours.Add(mb);
                if (s_building == 0 && c.gameObject.activeInHierarchy)
                    Wake(mb);
            }
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject prefab = original as GameObject;
            if (prefab == null || prefab.m_builder == null)
                throw new NotSupportedException("Instantiate takes a prefab that the host registered: " + original);
            GameObject copy;
            s_building++;
            try
            {
                copy = prefab.m_builder();
            }
            finally
            {
                s_building--;
            }
            copy.name = prefab.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            if (s_building == 0 && copy.activeInHierarchy)
                Activate(copy);
            return copy;
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            bool was = t.gameObject.activeInHierarchy;
            if (t.m_parent != null)
                t.m_parent.m_children.Remove(t);
            else
                s_roots.Remove(t.gameObject);
            t.m_parent = parent;
            if (parent != null)
                parent.m_children.Add(t);
            else
                s_roots.Add(t.gameObject);
            ActivityChanged(t.gameObject, was);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_activeSelf == value)
                return;
            bool was = go.activeInHierarchy;
            go.m_activeSelf = value;
            ActivityChanged(go, was);
        }

        static void ActivityChanged(GameObject go, bool was)
        {
            if (s_building > 0)
                return;
            bool now = go.activeInHierarchy;
            if (!was && now)
                Activate(go);
            else if (was && !now)
                Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                if (c is MonoBehaviour mb && !mb.m_destroyed)
                    Wake(mb);
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeInHierarchy)
                    Activate(child.gameObject);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_awake)
            {
                mb.m_awake = true;
                Call(mb, "Awake", null);
            }
            // OnEnable only if the object is still active after Awake.
            if (!mb.m_onEnabled && mb.enabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_onEnabled = true;
                Call(mb, "OnEnable", null);
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb)
                    Disable(mb);
            foreach (Transform child in go.transform)
                if (child.gameObject.m_activeSelf)
                    Deactivate(child.gameObject);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_onEnabled)
                return;
            mb.m_onEnabled = false;
            Call(mb, "OnDisable", null);
            // Coroutines end with their object's activity, as in the engine.
            foreach (Coroutine co in s_coroutines)
                if (co.m_owner == mb)
                    co.m_done = true;
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.m_awake || !mb.gameObject.activeInHierarchy)
                return;
            // Turning a started script's enabled off runs Disable, which also ends its coroutines;
            // Unity keeps a disabled script's coroutines running and ends them only when its
            // object goes inactive or it is destroyed.
            if (mb.enabled)
                Wake(mb);
            else
                Disable(mb);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj)
                s_destroys.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                if (go.transform.m_parent != null)
                    go.transform.m_parent.m_children.Remove(go.transform);
                else
                    s_roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                    Disable(mb);
                c.gameObject.m_components.Remove(c);
                c.m_destroyed = true;
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true;
            foreach (Component c in go.m_components)
                c.m_destroyed = true;
            foreach (Transform child in go.transform)
                MarkDestroyed(child.gameObject);
        }

        // ---- messages ----

        /// <summary>Calls the script's own method of that name, private ones too; a method without a parameter
        /// still runs when a value is sent. Returns what it returned (a coroutine's enumerator).</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null)
                return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
            s_methods[(type, name)] = found;
            return found;
        }

        internal static void SendToAll(GameObject go, string message, object arg)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && mb.m_awake && !mb.m_destroyed)
                    Call(mb, message, arg);
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (mb.m_onEnabled && !mb.m_destroyed)
                    Call(mb, "OnApplicationPause", paused);
        }

        // ---- scheduling ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float time) => s_invokes.Add((mb, method, Time.time + time));

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { m_owner = mb, m_routine = routine, m_name = name };
            Advance(co);
            if (!co.m_done)
                s_coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, string name)
        {
            foreach (Coroutine co in s_coroutines)
                if (co.m_owner == mb && co.m_name == name)
                    co.m_done = true;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.m_routine.MoveNext())
                {
                    co.m_done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                co.m_done = true;
                Errors.Add(e);
                Console.Error.WriteLine(e);
                return;
            }
            co.m_wait = co.m_routine.Current;
            co.m_yieldFrame = s_frame;
            if (co.m_wait is WaitForSeconds w)
                co.m_until = Time.time + w.m_seconds;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done || !co.m_owner)
                {
                    co.m_done = true;
                    continue;
                }
                bool ready = endOfFrame
                    ? co.m_wait is WaitForEndOfFrame
                    : co.m_wait is WaitForSeconds ? Time.time >= co.m_until : !(co.m_wait is WaitForEndOfFrame) && co.m_yieldFrame < s_frame;
                if (ready)
                    Advance(co);
            }
            s_coroutines.RemoveAll(co => co.m_done);
        }

        static void RunInvokes()
        {
            List<(MonoBehaviour target, string method, float due)> due = s_invokes.FindAll(i => i.due <= Time.time);
            if (due.Count == 0)
                return;
            s_invokes.RemoveAll(i => i.due <= Time.time);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (var i in due)
                if (i.target)
                    Call(i.target, i.method, null);
        }

        // ---- the frame ----

        public static void Frame(float dt)
        {
            s_frame++;
            Time.s_realtime += dt;
            Input.s_down = mouseHeld && !s_prevHeld;
            Input.s_up = !mouseHeld && s_prevHeld;
            Input.s_held = mouseHeld;
            s_prevHeld = mouseHeld;
            Input.s_keysUp = s_keysPending;
            s_keysPending = new HashSet<KeyCode>();

            float delta = dt * Time.timeScale;
            Time.s_deltaTime = delta;
            Time.s_time += delta;

            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (!mb.m_started && mb.m_onEnabled && !mb.m_destroyed)
                {
                    mb.m_started = true;
                    Call(mb, "Start", null);
                }

            s_fixedAccum += delta;
            while (s_fixedAccum >= FixedStep - 1e-5f)
            {
                s_fixedAccum -= FixedStep;
                Time.s_deltaTime = FixedStep;
                ForEachRunning("FixedUpdate");
                Physics.Step(FixedStep);
            }
            Time.s_deltaTime = delta;

            ForEachRunning("Update");
            RunInvokes();
            RunCoroutines(false);
            RunCoroutines(true);

            foreach (var d in s_destroys.FindAll(d => d.due <= Time.time))
                DestroyNow(d.obj);
            s_destroys.RemoveAll(d => d.due <= Time.time);
            s_behaviours.RemoveAll(mb => mb.m_destroyed);
            s_colliders.RemoveAll(c => c.m_destroyed);
            s_bodies.RemoveAll(b => b.m_destroyed);

            if (s_pendingLevel != null)
            {
                string level = s_pendingLevel;
                s_pendingLevel = null;
                LoadScene(level);
            }
        }

        static void ForEachRunning(string message)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (mb.m_started && mb.m_onEnabled && !mb.m_destroyed)
                    Call(mb, message, null);
        }
    }

    public static class Time
    {
        internal static float s_deltaTime, s_time, s_realtime;

        public static float deltaTime => s_deltaTime;
        public static float time => s_time;
        /// <summary>
        /// Grows only by the dt the host passes to Engine.Frame, so it is not wall-clock time as in
        /// Unity.
        /// </summary>
        public static float realtimeSinceStartup => s_realtime;
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Escape is defined, with Unity's value; Unity's KeyCode names every key.
        /// </summary>
        Escape = 27,
    }

    public static class Input
    {
        internal static bool s_down, s_held, s_up;
        internal static HashSet<KeyCode> s_keysUp = new HashSet<KeyCode>();

        /// <summary>
        /// Only button 0 is ever reported, from the host's single mouseHeld flag; Unity also
        /// reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && s_down;
        public static bool GetMouseButton(int button) => button == 0 && s_held;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_up;
        public static Vector3 mousePosition => Engine.mousePosition;
        /// <summary>
        /// Counts a held mouse as one touch, where Unity counts only real touches and gives 0 for a
        /// mouse.
        /// </summary>
        public static int touchCount => s_held ? 1 : 0;
        /// <summary>
        /// A key reads as up for one frame only after the host has passed it to Engine.KeyUp.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => s_keysUp.Contains(key);
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        /// <summary>A setting: the host's `net on|off` changes it.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Only stored; nothing in this stub reads it, so pacing stays with whoever calls
        /// Engine.Frame, whereas Unity throttles frames to it.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.s_pendingLevel = name;

        /// <summary>
        /// Only raises QuitRequested for the host to act on, while Unity's Quit shuts the player
        /// down.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
        /// <summary>
        /// Prints the address to standard output instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3,
    }

    public static class Screen
    {
        /// <summary>
        /// Writable fields with fixed values, where Unity's Screen.width and height are read-only
        /// and give the real display size.
        /// </summary>
        public static int width = 640;
        public static int height = 1136;
        /// <summary>
        /// Setting it only stores the value; Unity rotates the display on devices.
        /// </summary>
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
