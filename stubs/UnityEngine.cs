// Stand-in for the Unity engine (namespace UnityEngine): just the members that the game's scripts call.
// Objects, components, Awake/Start/Invoke on a clock that the host advances with Engine.Step,
// PlayerPrefs in a text file, Resources that the host registers. Visible changes are written through Debug.Log.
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
        public string name;
        internal bool destroyed;

        // As Unity's: an object that was destroyed equals null.
        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // A prefab is kept as the function that builds it: each Instantiate gives a fresh copy.
        public static GameObject Instantiate(GameObject original)
        {
            // Runs the builder that Resources.Register stored. The copy keeps the builder's name,
            // without the "(Clone)" that Unity appends. An object not registered as a prefab has
            // no builder and throws, unlike Unity, which clones any object.
            return original.build();
        }

        public static void Destroy(GameObject obj)
        {
            // Destroys at once and calls no OnDestroy, unlike Unity, which waits until the end of
            // the frame.
            obj.transform.parent = null;
            obj.MarkDestroyed();
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            // Also returns components on inactive objects, which Unity's FindObjectOfType skips.
            return Engine.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal Func<GameObject> build;
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        // The names from below the scene's root object down to this one.
        internal string path { get { return transform.parent == null || transform.parent.parent == null ? name : transform.parent.gameObject.path + "/" + name; } }

        public void SetActive(bool value)
        {
            if (active != value)
            {
                Debug.Log(path + (value ? " shown" : " hidden"));
            }
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            // Awake runs even on an inactive object, whereas Unity waits until the object becomes
            // active.
            component.Call("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Reaches private methods too, as Unity's does; says so when nothing received it.
        public void SendMessage(string methodName, object value = null)
        {
            if (!Receive(methodName, value))
            {
                // Unity's default logs an error when no method receives the message, and Unity
                // does not send messages to inactive objects. Here a missing receiver gives a
                // plain log line, and inactive objects receive messages too.
                Debug.Log(path + ": no receiver for " + methodName);
            }
        }

        public void BroadcastMessage(string methodName)
        {
            if (!Broadcast(methodName))
            {
                Debug.Log(path + ": no receiver for " + methodName);
            }
        }

        private bool Broadcast(string methodName)
        {
            bool received = Receive(methodName, null);
            foreach (Transform child in transform.children.ToList())
            {
                received |= child.gameObject.Broadcast(methodName);
            }
            return received;
        }

        private bool Receive(string methodName, object value)
        {
            bool received = false;
            foreach (Component component in components.ToList())
            {
                received |= component.Call(methodName, value);
            }
            return received;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(c => c.gameObject.MarkDestroyed());
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal bool Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Tuple<float, MonoBehaviour, string>(Engine.time + time, this, methodName));
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string name in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.name == name);
            }
            return found;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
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
    }

    public class Texture : Object
    {
        public int width, height;

        public Texture(string name, int width, int height)
        {
            this.name = name;
            this.width = width;
            this.height = height;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log("music: " + clip.name);
        }

        public void PlayOneShot(AudioClip sound)
        {
            Debug.Log("sound: " + sound.name);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Debug.Log("particles: " + gameObject.path);
        }
    }

    // Kept in a text file in the working directory, which the next start reads back.
    public static class PlayerPrefs
    {
        private const string FILE = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                // Read once from the file and then cached; Unity keeps PlayerPrefs in platform
                // storage instead.
                return values ??= File.Exists(FILE)
                    ? File.ReadAllLines(FILE).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            // Only Save writes the file; Unity also writes PlayerPrefs when the application quits.
            File.WriteAllLines(FILE, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Resources
    {
        private static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }

        public static void Register(string path, Func<GameObject> prefab)
        {
            GameObject holder = new GameObject(path) { build = prefab };
            Engine.objects.Remove(holder); // a prefab is not part of the scene
            assets[path] = holder;
        }

        public static T Load<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out Object asset) ? (T)asset : null;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Debug.Log("open URL: " + url);
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // The engine's part that the host drives: the scene's objects and the clock.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Tuple<float, MonoBehaviour, string>> invokes = new List<Tuple<float, MonoBehaviour, string>>();
        internal static float time;

        // Destroys every object, so that a scene loaded next starts afresh.
        public static void Reset()
        {
            objects.ToList().ForEach(o => o.MarkDestroyed());
            invokes.Clear();
        }

        // Runs Start before an object's first frame, then every Invoke that falls due within the seconds given.
        public static void Step(float seconds)
        {
            float end = time + seconds;
            while (true)
            {
                MonoBehaviour toStart;
                while ((toStart = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().FirstOrDefault(b => !b.started && b.enabled)) != null)
                {
                    toStart.started = true;
                    toStart.Call("Start");
                }
                Tuple<float, MonoBehaviour, string> due = invokes.Where(i => i.Item1 <= end).OrderBy(i => i.Item1).FirstOrDefault();
                if (due == null)
                {
                    break;
                }
                invokes.Remove(due);
                time = due.Item1;
                if (due.Item2 != null)
                {
                    due.Item2.Call(due.Item3);
                }
            }
            time = end;
        }
    }
}
