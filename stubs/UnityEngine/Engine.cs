// Stand-in for the game engine's player loop (UnityEngine). Not engine API: the host uses it to run
// frames, build scenes by name and feed the pointer, keys and focus. Messages (Awake, Start, Update,
// LateUpdate, FixedUpdate, OnApplicationFocus, OnMouseDown/Up/UpAsButton) are found by name through
// reflection, private ones too. Inactive objects get no messages and run no coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        const float FixedStep = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Coroutine> invokes = new List<Coroutine>();
        static readonly List<Action> events = new List<Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool building;
        static string pendingScene;
        static float fixedTime;

        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseUp;

        public static string SceneName { get; private set; }

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.activeInHierarchy); } }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>Destroys everything, kept objects too, and sets time and input back to the start.</summary>
        public static void Reset()
        {
            foreach (GameObject obj in objects.ToArray()) Destroy(obj);
            kept.Clear();
            routines.Clear();
            invokes.Clear();
            events.Clear();
            keysDown.Clear();
            mouseHeld = mouseUp = false;
            pendingScene = SceneName = null;
            Time.time = Time.deltaTime = fixedTime = 0;
            Time.timeScale = 1;
        }

        // Pointer, keys and focus take effect in the next frame, before Update.
        public static void PointerDown(GameObject target)
        {
            events.Add(() => { mouseHeld = true; Send(target, "OnMouseDown"); });
        }

        public static void PointerUp(GameObject target)
        {
            events.Add(() =>
            {
                mouseHeld = false;
                mouseUp = true;
                Send(target, "OnMouseUp");
                Send(target, "OnMouseUpAsButton");
            });
        }

        public static void KeyDown(KeyCode key) { events.Add(() => keysDown.Add(key)); }

        public static void Focus(bool focus) { events.Add(() => Broadcast("OnApplicationFocus", focus)); }

        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            foreach (Component component in Live().Where(c => c.awoken && !c.started).ToArray())
            {
                component.started = true;
                Call(component, "Start");
            }

            float frameDelta = Time.deltaTime;
            Time.deltaTime = FixedStep;
            for (fixedTime += frameDelta; fixedTime >= FixedStep; fixedTime -= FixedStep) Broadcast("FixedUpdate");
            Time.deltaTime = frameDelta;

            Action[] pending = events.ToArray();
            events.Clear();
            foreach (Action input in pending) input();

            Broadcast("Update");
            foreach (Coroutine invoke in invokes.Where(i => i.resumeAt <= Time.time).ToArray())
            {
                invokes.Remove(invoke);
                if (invoke.owner != null) Call(invoke.owner, invoke.methodName);
            }
            foreach (Coroutine routine in routines.ToArray())
            {
                if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy) routine.done = true;
                else if (!routine.done && routine.frame < Time.frameCount && routine.resumeAt <= Time.time) Step(routine);
            }
            routines.RemoveAll(r => r.done);
            Broadcast("LateUpdate");

            if (pendingScene != null) LoadScene();
            keysDown.Clear();
            mouseUp = false;
        }

        internal static void LoadLevel(string name) { pendingScene = name; }

        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject obj in objects.Where(o => o.transform.parent == null && !kept.Contains(o)).ToArray()) Destroy(obj);
            SceneName = name;
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject obj in objects.ToArray()) WakeUp(obj);
        }

        internal static void Register(GameObject obj) { objects.Add(obj); }

        internal static void Keep(Object obj)
        {
            // The whole root is kept even when obj is a child, where the engine keeps only root
            // objects and warns for others.
            Transform root = obj is GameObject go ? go.transform : ((Component)obj).transform;
            while (root.parent != null) root = root.parent;
            kept.Add(root.gameObject);
        }

        /// <summary>
        /// Takes effect at once: the object leaves the lists and compares equal to null straight
        /// away, where the engine waits until the end of the frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (Component component in go.components) component.destroyed = true;
                go.transform.parent = null;
                objects.Remove(go);
                kept.Remove(go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        // Awake runs when a component is added to an active object, or when its object becomes
        // active; the objects a scene builds wake once the builder has wired them.
        internal static void Added(Component component)
        {
            if (!building && component.gameObject.activeInHierarchy) Awake(component);
        }

        internal static void WakeUp(GameObject obj)
        {
            if (building || !obj.activeInHierarchy) return;
            foreach (Component component in obj.components.ToArray())
            {
                if (!component.awoken) Awake(component);
            }
            foreach (Transform child in obj.transform.children.ToArray()) WakeUp(child.gameObject);
        }

        static void Awake(Component component)
        {
            component.awoken = true;
            Call(component, "Awake");
        }

        static IEnumerable<Component> Live()
        {
            return objects.ToArray().Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.ToArray())
                .Where(c => !c.destroyed && (!(c is Behaviour b) || b.enabled));
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (Component component in Live().Where(c => c.started).ToArray())
            {
                if (component.gameObject.activeInHierarchy) Call(component, message, args);
            }
        }

        static void Send(GameObject target, string message)
        {
            if (target == null || !target.activeInHierarchy) return;
            foreach (Component component in target.components.ToArray()) Call(component, message);
        }

        /// <summary>Calls the named method if the component has one with that many arguments.</summary>
        internal static object Call(Component component, string name, params object[] args)
        {
            Type type = component.GetType();
            if (!methods.TryGetValue((type, name, args.Length), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[(type, name, args.Length)] = method;
            }
            // An exception from a message is rethrown with its own stack and stops the rest of the
            // frame, where the engine logs it and goes on.
            try
            {
                return method?.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string methodName)
        {
            // An inactive object or a null body starts nothing and gives null, where the engine
            // logs an error for an inactive object.
            if (body == null || !owner.gameObject.activeInHierarchy) return null;
            Coroutine routine = new Coroutine { owner = owner, body = body, methodName = methodName };
            routines.Add(routine);
            Step(routine);
            return routine;
        }

        // Runs the coroutine to its next yield: null waits a frame, WaitForSeconds waits in scaled time.
        static void Step(Coroutine routine)
        {
            if (!routine.body.MoveNext())
            {
                routine.done = true;
                return;
            }
            routine.frame = Time.frameCount;
            // Any other yielded value, a started Coroutine included, waits just one frame, where
            // the engine waits for that coroutine to finish.
            routine.resumeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        internal static void StopCoroutine(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine routine in routines.Where(r => r.owner == owner && r.methodName == methodName)) routine.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            invokes.Add(new Coroutine { owner = owner, methodName = methodName, resumeAt = Time.time + time });
        }
    }
}
