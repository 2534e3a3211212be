// The engine stand-in's own loop (no Unity counterpart): the scene's objects, the lifecycle calls
// (Awake, Start, Update, LateUpdate, OnLevelWasLoaded), coroutines, Invoke, end-of-frame Destroy,
// scene loading, and EngineLoop, the hooks the player and tests drive frames and input with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class World
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Stack<bool> builds = new Stack<bool>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        class Invocation { public MonoBehaviour target; public string method; public float at; }
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> destroys = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<AsyncOperation, string>> asyncLoads = new List<KeyValuePair<AsyncOperation, string>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingLoad;
        static bool anySceneLoaded;
        internal static bool inFrame;
        internal static readonly List<Exception> errors = new List<Exception>();

        public static IEnumerable<GameObject> SceneObjects()
        {
            for (int i = 0; i < objects.Count; i++) yield return objects[i];
        }

        public static void Register(GameObject go)
        {
            go.inScene = builds.Count == 0 || !builds.Peek();
            if (go.inScene) objects.Add(go);
        }

        public static void BeginBuild(bool template) { builds.Push(template || (builds.Count > 0 && builds.Peek())); }
        public static void EndBuild()
        {
            builds.Pop();
            if (builds.Count > 0) return;
            PlaceCanvases();
            List<MonoBehaviour> list = new List<MonoBehaviour>(pendingAwake);
            pendingAwake.Clear();
            foreach (MonoBehaviour mb in list)
                if (!mb.destroyed && !mb.awoken && mb.gameObject.inScene && mb.gameObject.activeInHierarchy) Awake(mb);
        }

        public static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb) || !c.gameObject.inScene) return;
            if (builds.Count > 0) pendingAwake.Add(mb);
            else if (c.gameObject.activeInHierarchy) Awake(mb);
        }

        /// <summary>
        /// OnEnable is never called on activation, unlike Unity, which calls it on each enabled
        /// script as its object becomes active.
        /// </summary>
        public static void Activated(GameObject go)
        {
            if (!go.inScene) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
            {
                if (mb.awoken) continue;
                if (builds.Count > 0) pendingAwake.Add(mb); else Awake(mb);
            }
        }
        /// <summary>
        /// OnDisable is not called here, unlike Unity; only the coroutines of scripts on or under
        /// the object are ended.
        /// </summary>
        public static void Deactivated(GameObject go)
        {
            foreach (Coroutine r in routines) if (r.owner.transform.IsChildOf(go.transform)) r.done = true;
        }

        static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            pendingStart.Add(mb);
        }

        static MethodInfo Method(Type type, string name)
        {
            (Type, string) key = (type, name);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethod) { found = m; break; }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a script's method by name; an exception is printed as Unity's console would and
        /// the frame goes on.</summary>
        public static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return;
            // The returned value is dropped, so an IEnumerator Start runs none of its body here,
            // while Unity runs it as a coroutine.
            try { m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception ex) { Report(ex); }
        }

        public static void Report(Exception ex)
        {
            errors.Add(ex);
            Console.WriteLine(ex.GetType().Name + ": " + ex.Message);
            int shown = 0;
            foreach (string line in (ex.StackTrace ?? "").Split('\n'))
            {
                string l = line.Trim();
                if (l.StartsWith("at System.") || l.StartsWith("at InvokeStub_") || l.StartsWith("at UnityEngine.")) continue;
                if (shown++ < 4) Console.WriteLine("  " + l);
            }
        }

        // Coroutines
        public static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            Coroutine r = new Coroutine { owner = owner, routine = e };
            routines.Add(r);
            Advance(r);
            return r;
        }

        /// <summary>Runs the coroutine to its next yield: a WaitForSeconds resumes it once that time has
        /// passed, any other value the next frame.</summary>
        static void Advance(Coroutine r)
        {
            r.lastFrame = Time.frameCount;
            bool more;
            try { more = r.routine.MoveNext(); }
            catch (Exception ex) { Report(ex); r.done = true; return; }
            if (!more) { r.done = true; return; }
            // Unlike Unity, a yielded Coroutine or custom yield instruction is not waited on: the
            // routine resumes the next frame, as after null.
            r.resumeAt = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.NegativeInfinity;
        }

        // Invoke
        public static void AddInvoke(MonoBehaviour mb, string name, float delay)
        {
            invokes.Add(new Invocation { target = mb, method = name, at = Time.time + delay });
        }

        // Destroy
        public static void ScheduleDestroy(Object obj) { destroys.Add(obj); }

        /// <summary>
        /// Neither OnDisable nor OnDestroy is called on the destroyed scripts, unlike Unity.
        /// </summary>
        public static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                Transform p = go.transform.parentRef;
                if (p != null) p.children.Remove(go.transform);
                go.transform.parentRef = null;
                DestroyTree(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void DestroyTree(GameObject go)
        {
            foreach (Transform ch in go.transform.children.ToArray()) DestroyTree(ch.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            if (go.inScene) objects.Remove(go);
        }

        // Scenes
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RequestLoad(string name)
        {
            if (inFrame) pendingLoad = name; else LoadNow(name);
        }
        public static AsyncOperation RequestLoadAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            asyncLoads.Add(new KeyValuePair<AsyncOperation, string>(op, name));
            return op;
        }
        static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentRef == null && !go.keepOnLoad) DestroyNow(go);
            Application.loadedLevelName = name;
            BeginBuild(false);
            try { build(); }
            catch (Exception ex) { Report(ex); }
            finally { EndBuild(); }
            if (anySceneLoaded)
                foreach (MonoBehaviour mb in Behaviours())
                    if (mb.awoken && mb.gameObject.activeInHierarchy) Call(mb, "OnLevelWasLoaded");
            anySceneLoaded = true;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> l = new List<MonoBehaviour>();
            for (int i = 0; i < objects.Count; i++)
                foreach (Component c in objects[i].components) if (c is MonoBehaviour mb) l.Add(mb);
            return l;
        }
        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy; }

        public static void Step()
        {
            inFrame = true;
            try
            {
                Time.Advance(EngineLoop.FixedStep);
                PlaceCanvases();
                foreach (MonoBehaviour mb in pendingStart.ToArray())
                {
                    if (mb.destroyed) { pendingStart.Remove(mb); continue; }
                    if (!mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                    pendingStart.Remove(mb);
                    mb.started = true;
                    Call(mb, "Start");
                }
                // No FixedUpdate is called, unlike Unity, which runs it on its own fixed timestep
                // besides Update.
                foreach (MonoBehaviour mb in Behaviours()) if (Live(mb)) Call(mb, "Update");
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && go.activeInHierarchy && go.GetComponent<Animator>() is Animator a && a.enabled) a.Tick(Time.deltaTime);

                List<Invocation> due = invokes.FindAll(i => i.at <= Time.time + 1e-5f);
                due.Sort((a, b) => a.at.CompareTo(b.at));
                foreach (Invocation inv in due)
                {
                    invokes.Remove(inv);
                    if (inv.target.destroyed) continue;
                    if (Method(inv.target.GetType(), inv.method) == null)
                        Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                    else Call(inv.target, inv.method);
                }

                foreach (Coroutine r in routines.ToArray())
                {
                    if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) r.done = true;
                    if (!r.done && r.lastFrame != Time.frameCount && Time.time >= r.resumeAt - 1e-5f) Advance(r);
                }
                routines.RemoveAll(r => r.done);

                foreach (MonoBehaviour mb in Behaviours()) if (Live(mb)) Call(mb, "LateUpdate");
                PlaceCanvases();

                Object[] doomed = destroys.ToArray();
                destroys.Clear();
                foreach (Object o in doomed) DestroyNow(o);

                if (pendingLoad != null) { string n = pendingLoad; pendingLoad = null; LoadNow(n); }
                foreach (KeyValuePair<AsyncOperation, string> a in asyncLoads.ToArray())
                {
                    // The whole scene loads at the end of one Step once activation is allowed,
                    // with no loading spread over frames as in Unity.
                    if (!a.Key.allowSceneActivation) continue;
                    asyncLoads.Remove(a);
                    LoadNow(a.Value);
                    a.Key.isDone = true;
                }
            }
            finally
            {
                Input.EndFrame();
                inFrame = false;
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.transform.parentRef == null) DestroyNow(go);
            objects.Clear(); builds.Clear(); pendingAwake.Clear(); pendingStart.Clear(); routines.Clear();
            invokes.Clear(); destroys.Clear(); asyncLoads.Clear(); errors.Clear();
            pendingLoad = null; anySceneLoaded = false; inFrame = false;
            EngineLoop.FixedStep = 1f / 30f;
            Time.Reset(); Input.Reset(); Resources.ClearTemplates(); Pointers.Reset();
            Application.loadedLevelName = ""; Application.quitRequested = false;
        }

        /// <summary>Places each root canvas as Unity does an overlay canvas (the scenes' only kind): its units
        /// mapped onto screen pixels.</summary>
        static void PlaceCanvases()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                Canvas canvas = objects[i].GetComponent<Canvas>();
                if (canvas == null || !objects[i].activeInHierarchy) continue;
                Transform t = objects[i].transform;
                if (t.parentRef != null && t.parentRef.gameObject.GetComponentInParent<Canvas>() != null) continue;
                float s = ScaleFactor(canvas);
                t.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                t.rotation = Quaternion.identity;
                Vector3 ps = t.parentRef == null ? Vector3.one : t.parentRef.lossyScale;
                t.localScale = new Vector3(s / ps.x, s / ps.y, s / ps.z);
            }
        }

        /// <summary>The size of a root canvas in its own units: the screen divided by the canvas scale.</summary>
        public static Vector2 CanvasSize(RectTransform rt)
        {
            Canvas canvas = rt.gameObject.GetComponent<Canvas>();
            if (canvas == null) return Vector2.zero;
            float s = ScaleFactor(canvas);
            return new Vector2(Screen.width / s, Screen.height / s);
        }
        public static float ScaleFactor(Canvas canvas)
        {
            CanvasScaler cs = canvas.GetComponent<CanvasScaler>();
            if (cs == null || cs.uiScaleMode != CanvasScaler.ScaleMode.ScaleWithScreenSize) return 1f;
            float lw = (float)Math.Log(Screen.width / cs.referenceResolution.x, 2), lh = (float)Math.Log(Screen.height / cs.referenceResolution.y, 2);
            return (float)Math.Pow(2, lw + (lh - lw) * cs.matchWidthOrHeight);
        }
    }

    /// <summary>Stand-in-only hooks: the player and tests run frames, send pointer input and read the screen.</summary>
    public static class EngineLoop
    {
        public static float FixedStep = 1f / 30f;
        /// <summary>Exceptions that escaped scripts' methods (they are printed and the frame goes on).</summary>
        public static List<Exception> Errors { get { return World.errors; } }

        public static void Step() { World.Step(); }
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / FixedStep);
            for (int i = 0; i < n; i++) World.Step();
        }
        public static void Reset() { World.Reset(); }

        /// <summary>kind is press, move, release or tap, at screen pixels (origin bottom-left, 1136x640).</summary>
        public static void Pointer(string kind, float x, float y)
        {
            switch (kind)
            {
                case "press": Dispatch(() => Pointers.Press(x, y)); break;
                case "move": Dispatch(() => Pointers.Move(x, y)); break;
                case "release": Dispatch(() => Pointers.Release(x, y)); break;
                case "tap": Dispatch(() => Pointers.Press(x, y)); Step(); Dispatch(() => Pointers.Release(x, y)); break;
                default: throw new ArgumentException("unknown pointer kind " + kind);
            }
        }

        /// <summary>Input is handled as inside a frame: a scene load it asks for happens at the end of the next Step.</summary>
        static void Dispatch(Action send)
        {
            bool was = World.inFrame;
            World.inFrame = true;
            try { send(); }
            finally { World.inFrame = was; }
        }

        /// <summary>Presses the Button on the active object of that name; of several such objects, the one
        /// made last (the topmost popup's).</summary>
        public static void Click(string objectName)
        {
            GameObject go = null;
            foreach (GameObject o in World.SceneObjects())
                if (o.name == objectName && o.activeInHierarchy && (go == null || o.GetComponent<IPointerClickHandler>() != null)) go = o;
            if (go == null) throw new InvalidOperationException("no active object named " + objectName);
            PointerEventData e = null;
            Dispatch(() => e = Pointers.ClickDown(go));
            Step();
            Dispatch(() => Pointers.ClickUp(go, e));
        }

        /// <summary>Turns the scroll wheel by delta for the next frame (Input.GetAxis("Mouse ScrollWheel")).</summary>
        public static void Wheel(float delta) { Input.wheel = delta; }
        /// <summary>Presses a key (a KeyCode name) for the next frame.</summary>
        public static void Key(string keyName) { Input.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), keyName)); }

        /// <summary>Each active object that shows text, as "name: text".</summary>
        public static List<string> ScreenText()
        {
            List<string> lines = new List<string>();
            foreach (GameObject go in World.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                Text t = go.GetComponent<Text>();
                if (t != null && t.enabled && !string.IsNullOrEmpty(t.text))
                    lines.Add(go.name + ": " + t.text.Replace("\n", "\\n"));
            }
            return lines;
        }
    }
}
