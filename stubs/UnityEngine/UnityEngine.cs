// A plain stand-in for the Unity engine, so the game's scripts can run outside Unity.
// It holds only what the scripts call and what a host needs to load a scene and play its frames:
// nothing is rendered and no physics is simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // One scene here: nothing is ever unloaded.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field that doesn't follow the parent, unlike Unity's position, which is in world
        /// space and moves with the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;

        public void Rotate(float x, float y, float z)
        {
            Vector3 e = rotation.eulerAngles;
            // Angles are summed and kept as they are, so -45 stays -45, whereas Unity's
            // eulerAngles come back within 0 to 360.
            rotation = Quaternion.Euler(e.x + x, e.y + y, e.z + z);
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal IEnumerable<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Calls the method, private or public, on each MonoBehaviour of this object.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToList())
                behaviour.Call(methodName, value);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        // Runs the routine at once up to its first yield; Engine.Frame resumes it when it is due.
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider : Component { }

    public class WheelCollider : Collider
    {
        public float steerAngle, motorTorque, brakeTorque;

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            Vector3 e = transform.rotation.eulerAngles;
            // The pose is the object's own position with the steer angle added to its yaw; Unity's
            // comes from the simulated wheel.
            quat = Quaternion.Euler(e.x, e.y + steerAngle, e.z);
        }
    }

    public class AudioSource : Component
    {
        float started;
        /// <summary>
        /// There is no clip, so a source plays until Stop; in Unity a clip that isn't looped stops
        /// by itself at its end.
        /// </summary>
        public bool isPlaying { get; private set; }
        // Seconds played since the last Play(), which starts the clip over.
        public float time => isPlaying ? Time.time - started : 0f;
        public void Play() { isPlaying = true; started = Time.time; }
        public void Stop() => isPlaying = false;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"{x},{y},{z}";
    }

    // Keeps its Euler angles only.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // One file a key in the folder PlayerPrefs/ of the current directory.
    public static class PlayerPrefs
    {
        const string Folder = "PlayerPrefs";
        static string PathOf(string key) => Path.Combine(Folder, key);
        public static bool HasKey(string key) => File.Exists(PathOf(key));
        public static string GetString(string key) => HasKey(key) ? File.ReadAllText(PathOf(key)) : "";

        public static void SetString(string key, string value)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(PathOf(key), value);
        }

        public static void DeleteKey(string key)
        {
            if (HasKey(key)) File.Delete(PathOf(key));
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    // The player loop, the host's side: Frame plays one frame, Reset starts again from an empty world.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Clear();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        public static void Frame(float seconds)
        {
            foreach (MonoBehaviour b in objects.SelectMany(o => o.behaviours).ToList())
            {
                if (!b.gameObject.activeInHierarchy) continue;
                // Awake and Start run back to back for each script, so one script's Start can come
                // before another's Awake; in a Unity scene load, every Awake runs before any
                // Start.
                if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
                if (!b.started) { b.started = true; b.Call("Start"); }
                b.Call("Update");
            }
            foreach (var r in routines.ToList())
            {
                if (r.due > Time.time || !r.owner.gameObject.activeInHierarchy) continue;
                routines.Remove(r);
                Resume(r.owner, r.routine);
            }
            Time.time += seconds;
            Time.frameCount++;
        }
    }
}
