// Stand-in for the Unity engine: not Unity, only the types and members that the game's scripts call,
// plus Engine, the host side that loads the one scene and steps its frames.
using System.Collections;
using System.Reflection;

#pragma warning disable 660, 661

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null and is false.
        public static bool operator ==(Object a, Object b)
        {
            return (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        // Copies a GameObject and its components; the copy's components point at the copy.
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here. Unity's Instantiate also accepts a component
            // and copies the object's children, which this stub leaves out.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.SetActive(source.activeSelf);
            copy.transform.position = source.transform.position;
            foreach (Component component in source.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            return copy;
        }

        /// <summary>
        /// This stub ignores the rotation, unlike Unity, which gives the copy that rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        // There is one scene here, so nothing is unloaded.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static void DestroyObject(Object obj)
        {
            // In this stub the object counts as destroyed at once. Unity destroys it only after
            // the current Update loop, and also destroys a GameObject's children.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.components.ForEach(c => c.destroyed = true);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// This stub only changes the flag. Unity also calls OnEnable or OnDisable right away, and
        /// Awake when the object is activated for the first time.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// Unity runs a new MonoBehaviour's Awake during this call when the object is active; here
        /// Awake waits for the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only an exact name matches here, unlike Unity's Find, which also accepts a path with
        /// slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o && o.activeInHierarchy && o.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.scaledTime + time));
        }
    }

    /// <summary>
    /// Equality is exact for this record struct, while Unity's Vector3 == allows a tiny tolerance.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// All four components are zero here, unlike Unity's identity, whose w is 1.
        /// </summary>
        public static readonly Quaternion identity = new Quaternion();
    }

    public record struct Color(float r, float g, float b, float a = 1f)
    {
        public static readonly Color black = new Color(0f, 0f, 0f);
        public static readonly Color white = new Color(1f, 1f, 1f);
    }

    public static class Mathf
    {
        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // The upper bound is left out, as Unity's int Range does.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    // What an AudioSource was asked to play, for the host to read; no sound is made.
    public record struct AudioPlay(AudioClip clip, float delay, float volume);

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public readonly List<AudioPlay> played = new List<AudioPlay>();

        /// <summary>
        /// Stop does nothing in this stub, unlike Unity, where it halts playback. Earlier entries
        /// stay in played.
        /// </summary>
        public void Stop()
        {
        }

        public void PlayDelayed(float delay)
        {
            played.Add(new AudioPlay(clip, delay, volume));
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            played.Add(new AudioPlay(clip, 0f, volume * volumeScale));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
    }

    public sealed class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// The engine's side: the scene is every GameObject made since Reset. Each frame wakes and starts
    /// the components of shown objects that are new (Awake on all before any Start), runs Update, the
    /// invokes that are due in scaled time, the coroutines waiting for this frame, then those waiting
    /// for its end.
    /// </summary>
    public static class Engine
    {
        public const float frameLength = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new();
        internal static double scaledTime;
        private static List<IEnumerator> nextFrame = new List<IEnumerator>();
        private static List<IEnumerator> endOfFrame = new List<IEnumerator>();

        public static void Reset()
        {
            objects.ForEach(Object.DestroyObject);
            objects.Clear();
            invokes.Clear();
            nextFrame.Clear();
            endOfFrame.Clear();
            scaledTime = 0;
            Time.timeScale = 1f;
        }

        // Loading the scene is its first frame.
        public static void Load()
        {
            Frame();
        }

        public static void Step(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameLength); i > 0; i--)
            {
                Frame();
            }
        }

        private static void Frame()
        {
            Time.unscaledDeltaTime = frameLength;
            Time.deltaTime = frameLength * Time.timeScale;
            scaledTime += Time.deltaTime;
            List<IEnumerator> waiting = nextFrame;
            nextFrame = new List<IEnumerator>();

            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && b.enabled))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled))
            {
                Call(b, "Update");
            }
            foreach (var due in invokes.Where(i => scaledTime >= i.due - 1e-4).ToList())
            {
                invokes.Remove(due);
                if (due.owner)
                {
                    Call(due.owner, due.method);
                }
            }
            waiting.ForEach(Run);
            List<IEnumerator> ending = endOfFrame;
            endOfFrame = new List<IEnumerator>();
            ending.ForEach(Run);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o && o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        // Methods are found by name, private ones too; one that returns IEnumerator runs as a coroutine.
        private static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m?.Invoke(b, null) is IEnumerator routine)
            {
                Run(routine);
            }
        }

        // Runs a coroutine to its next yield, then keeps it for the next frame or for this frame's end.
        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                (routine.Current is WaitForEndOfFrame ? endOfFrame : nextFrame).Add(routine);
            }
        }
    }
}
