// Stand-in for the Unity engine's player loop and physics callbacks, which don't run here: the
// MonoBehaviour lifecycle (Awake, OnEnable, Start, Update, LateUpdate), coroutines, Invoke and
// trigger messages. The host (the example and the tests) plays the engine's part through the
// public members: Step and Run advance frames, Enter, Stay and Exit fire triggers, Click presses
// a button, Reset clears everything for a new run. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public int wakeFrame;
            public double wakeAt;
            public bool done;
        }

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static int frame;
        static double time;
        const double Epsilon = 1e-6;

        /// <summary>One frame of the given length in seconds (scaled by Time.timeScale).</summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            Input.BeginFrame();
            MonoBehaviour[] live = Running();
            foreach (MonoBehaviour mb in live)
                if (mb.running && !mb.started) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in live)
                if (mb.running) Call(mb, "Update");
            foreach (Routine r in routines.ToArray())
                if (!r.done && r.wakeFrame <= frame && r.wakeAt <= time + Epsilon) Advance(r);
            routines.RemoveAll(r => r.done);
            foreach (Invocation inv in invocations.ToArray())
                if (inv.at <= time + Epsilon)
                {
                    invocations.Remove(inv);
                    if (inv.owner) Call(inv.owner, inv.method);
                }
            foreach (MonoBehaviour mb in Running())
                if (mb.started) Call(mb, "LateUpdate");
            Input.EndFrame();
        }

        /// <summary>Frames of frameSeconds each until that much unscaled time has passed.</summary>
        public static void Run(float seconds, float frameSeconds = 0.1f)
        {
            Frames((int)Math.Ceiling(seconds / frameSeconds - Epsilon), frameSeconds);
        }

        public static void Frames(int count, float frameSeconds = 0.1f)
        {
            for (int i = 0; i < count; i++) Step(frameSeconds);
        }

        /// <summary>The physics engine's part: a collider enters, stays in or leaves a trigger.
        /// The trigger's behaviours hear of it only while its collider is enabled and its object
        /// active.</summary>
        public static void Enter(Collider other, Collider trigger) { Send(trigger, "OnTriggerEnter", other); }
        public static void Stay(Collider other, Collider trigger) { Send(trigger, "OnTriggerStay", other); }
        public static void Exit(Collider other, Collider trigger) { Send(trigger, "OnTriggerExit", other); }

        static void Send(Collider trigger, string message, Collider other)
        {
            if (!trigger || !trigger.enabled || !trigger.gameObject.activeInHierarchy) return;
            foreach (Component c in trigger.gameObject.components.ToArray())
                if (c is MonoBehaviour mb) Call(mb, message, other);
        }

        /// <summary>The event system's part: a press reaches the button's listeners only while it
        /// is interactable and shown.</summary>
        public static void Click(UI.Button button)
        {
            if (button.interactable && button.enabled && button.gameObject.activeInHierarchy) button.onClick.Invoke();
        }

        /// <summary>Destroys every object, stops all routines and clears time, input and
        /// PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyTree(go);
            objects.Clear();
            routines.Clear();
            invocations.Clear();
            frame = 0;
            time = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Input.EndFrame();
            PlayerPrefs.DeleteAll();
            SceneManagement.SceneManager.active = 0;
        }

        internal static void Call(MonoBehaviour mb, string method, params object[] args)
        {
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, args.Select(a => a.GetType()).ToArray(), null);
                if (m != null) { m.Invoke(mb, args); return; }
            }
        }

        static MonoBehaviour[] Running()
        {
            return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().Where(mb => mb.running).ToArray();
        }

        /// <summary>Brings each behaviour of the object and its children in line with whether it
        /// is active and enabled: Awake the first time its object is active, OnEnable each time it
        /// starts running; its coroutines stop when its object goes inactive.</summary>
        internal static void Refresh(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (active && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                // Awake may have turned the object off, so its state is read again.
                bool stillActive = go.activeInHierarchy;
                bool run = stillActive && mb.enabled && !mb.destroyed;
                if (run && !mb.running) { mb.running = true; Call(mb, "OnEnable"); }
                else if (!run && mb.running) mb.running = false;
                if (!stillActive) StopRoutines(mb, null);
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name = null)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            if (!r.body.MoveNext()) { r.done = true; return; }
            r.wakeFrame = frame + 1;
            r.wakeAt = r.body.Current is WaitForSeconds wait ? time + wait.seconds : time;
        }

        internal static void StopRoutines(MonoBehaviour owner, IEnumerator body, string name = null)
        {
            foreach (Routine r in routines)
                if (r.owner == (object)owner && (name != null ? r.name == name : body == null || r.body == body)) r.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invocations.Add(new Invocation { owner = owner, method = method, at = time + delay });
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            Transform parent = go.transform.parent;
            if (parent != null) parent.children.Remove(go.transform);
            foreach (Component c in go.components) Destroyed(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static void Destroyed(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { mb.running = false; StopRoutines(mb, null); }
        }

        /// <summary>Copies an object and its children, recording each original's copy in map. The
        /// copy's root stays inactive for the caller to activate.</summary>
        internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool root = map.Count == 0;
            var copy = new GameObject(root ? source.name + "(Clone)" : source.name);
            copy.SetActive(false);
            copy.tag = source.tag;
            copy.transform.parent = parent;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = c.Copy();
                if (clone is MonoBehaviour mb) { mb.awoken = mb.started = mb.running = false; }
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children.ToArray()) Copy(child.gameObject, copy.transform, map);
            if (!root) copy.SetActive(source.activeSelf);
            return copy;
        }

        /// <summary>Points the copies' fields that refer into the copied hierarchy at the copies.</summary>
        internal static void Remap(Dictionary<Object, Object> map)
        {
            foreach (Object clone in map.Values)
            {
                if (!(clone is Component) || clone is Transform) continue;
                for (Type t = clone.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(clone) is Object target && map.TryGetValue(target, out Object mapped)) f.SetValue(clone, mapped);
            }
        }
    }
}
