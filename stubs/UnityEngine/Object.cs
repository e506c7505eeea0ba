// Stand-in for the Unity engine, which doesn't run here and isn't rebuilt: Object, GameObject,
// Component, Behaviour, MonoBehaviour and Transform, with the parts of their behaviour that the
// scene's scripts rely on. Written from the scripts' calls; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        // A destroyed object equals null and is false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public override bool Equals(object other) { return other is Object o ? this == o : other is null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>A copy of the object with its children and their components; references
        /// inside the copied hierarchy point at the copies.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original is Component comp ? comp.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            // The copy is made under the source's parent. Unity's one-argument Instantiate puts
            // the clone at the scene root instead.
            GameObject copy = Engine.Copy(source, source.transform.parent, map);
            Engine.Remap(map);
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) Engine.DestroyTree(go);
            else if (obj is Component c)
            {
                // The component leaves its object's list at once. Unity's Destroy waits until the
                // end of the current frame before removing it.
                c.gameObject.components.Remove(c);
                Engine.Destroyed(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>Keeps the object's root when another scene is loaded.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            // The root of any object is kept, even when the target is a child. Unity's
            // DontDestroyOnLoad works only for root objects and their components, and warns
            // otherwise.
            go.transform.root.gameObject.keptOnLoad = true;
        }

        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        bool active = true;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            Engine.Refresh(this);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) Engine.Call(mb, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set { if (isEnabled == value) return; isEnabled = value; if (gameObject != null) Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, running;

        /// <summary>Runs the routine to its first yield now, then on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopRoutines(this, routine); }

        /// <summary>Starts the named coroutine method; StopCoroutine with the same name stops it.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var body = (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
            return Engine.StartRoutine(this, body, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopRoutines(this, null, methodName); }
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// The position is a plain world-space field. Moving a parent moves no child, and setting
        /// parent changes no position. In Unity, child transforms follow their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        internal Transform() { }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                Engine.Refresh(gameObject);
            }
        }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 forward = worldPosition - position;
            if (forward.magnitude > 1e-5f) rotation = Quaternion.LookRotation(forward);
        }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }
}
