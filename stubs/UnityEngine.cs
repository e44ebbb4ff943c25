// Stand-in for the Unity engine (UnityEngine): the objects, components and services that the game's
// scripts, the example and the tests call, under Unity's names (the Unity 4 forms included). Nothing is
// drawn or heard and there is no physics: the host delivers contacts with SendMessage. PlayerLoop, in
// PlayerLoop.cs, runs the frames that Unity's player would run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>The components of type T on the loaded scene's active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return PlayerLoop.ActiveObjects().SelectMany(o => o.GetComponents<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        /// <summary>Made into the loaded scene, as Unity does.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // scripts, and this stub does not.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake at once on a script added to an active object; here Awake and Start
            // wait for the player loop's next Prepare.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal IEnumerable<T> GetComponents<T>()
        {
            return components.OfType<T>();
        }

        /// <summary>This object's and its children's components of type T, inactive objects left out.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
                return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>Calls the method by name on every script of this object, private ones included.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>().ToList())
                received |= PlayerLoop.Send(behaviour, methodName, value);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.ActiveObjects().FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return PlayerLoop.ActiveObjects().Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);

        public Transform parent
        {
            get { return parentTransform; }
            // Unlike Unity, a null parent throws here instead of detaching the object, and the
            // child is not removed from its old parent's children.
            set { parentTransform = value; value.children.Add(this); }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Turns forward toward the target; there is no other rotation.</summary>
        public void LookAt(Transform target)
        {
            forward = (target.position - position).normalized;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3 normalized
        {
            get
            {
                float length = (float)Math.Sqrt(x * x + y * y + z * z);
                // A zero vector gives NaN components here, whereas Unity's normalized returns the
                // zero vector.
                return new Vector3(x / length, y / length, z / length);
            }
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((System.Collections.IEnumerator)PlayerLoop.Call(this, PlayerLoop.Method(this, methodName), null));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.InvokeRepeating(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            PlayerLoop.CancelInvoke(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public readonly Collider collider;

        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Canvas : Component { }

    /// <summary>There is no sound device: a sound is logged and is over at once.</summary>
    public class AudioSource : Component
    {
        public bool isPlaying { get { return false; } }

        public void Play()
        {
            Debug.Log("AudioSource " + gameObject.name + " plays");
        }
    }

    public class Animation : Component
    {
        public bool Play()
        {
            Debug.Log("Animation " + gameObject.name + " plays");
            return true;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static int loadedLevel { get { return SceneManagement.SceneManager.loadedIndex; } }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.NameOf(loadedLevel); } }

        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.pending = index;
        }

        public static void LoadLevel(string name)
        {
            // An unknown name gives index -1, which the player loop treats as no load pending, so
            // nothing loads and nothing is logged; Unity logs an error instead.
            LoadLevel(SceneManagement.SceneManager.IndexOf(name));
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            PlayerLoop.quit = true;
        }
    }

    /// <summary>Reads what the host holds down and the axes it has set.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The keys that were down in the last frame, kept by the player loop.</summary>
        internal static readonly HashSet<KeyCode> lastFrame = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key) && !lastFrame.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axes.GetValueOrDefault(axisName);
        }
    }

    public enum KeyCode { None, Escape }

    /// <summary>The player log is standard error.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
