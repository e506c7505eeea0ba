// Stand-in for the Unity engine's static services the scripts call: Time, Input, PlayerPrefs (in
// memory), SceneManager, Application, Handheld (a device: vibrations are counted), Debug (the log
// goes to standard error, the developer's console), Random and Physics.Raycast. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>The host presses a key: it is down for the next frame.</summary>
        public static void Press(KeyCode key) { pressed.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void BeginFrame() { down.UnionWith(pressed); pressed.Clear(); }
        internal static void EndFrame() { down.Clear(); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        /// <summary>The addresses the game asked the device to open, oldest first.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static void OpenURL(string url) { openedURLs.Add(url); }
    }

    public static class Handheld
    {
        public static int vibrations;
        public static void Vibrate() { vibrations++; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }
        /// <summary>From min up to, but not including, max.</summary>
        public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
        /// <summary>From min to max, both included.</summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled BoxCollider of an active object that the ray enters within
        /// maxDistance; each box is axis-aligned around its object's position.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy).ToArray())
                foreach (BoxCollider box in go.components.OfType<BoxCollider>().Where(b => b.enabled))
                {
                    float enter = Enter(origin, dir, go.transform.position, box.size * 0.5f);
                    if (enter >= 0 && enter <= best)
                    {
                        best = enter;
                        hitInfo = new RaycastHit { collider = box };
                    }
                }
            return hitInfo.collider != null;
        }

        // Slab test: the distance at which the ray enters the box, or -1.
        static float Enter(Vector3 o, Vector3 d, Vector3 c, Vector3 h)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < lo[i] || os[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : -1;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active;

        public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }

        /// <summary>The scene becomes the active one; the old scene's objects are destroyed, but
        /// for those kept with DontDestroyOnLoad.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            foreach (GameObject go in Engine.objects.ToArray())
                if (go && go.transform.parent == null && !go.keptOnLoad) Object.Destroy(go);
        }
    }
}
