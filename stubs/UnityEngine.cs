// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI). It is not the engine: it holds
// only the members the game's scripts call, so they build and run. Host plays the engine's part:
// it keeps the scene, plays frames (Start, Update, coroutines, Invoke, NavMeshAgent walking) and
// clears everything between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    /// <summary>A rotation kept as its Euler angles.</summary>
    public struct Quaternion
    {
        /// <summary>
        /// A rotation here is only its Euler angles, with no x, y, z and w parts, unlike Unity's
        /// Quaternion, which stores those four.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a GameObject with its components and children into the scene. Fields that
        /// point inside the original point to the copy's counterparts.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // The cast fails for any original but a GameObject, while Unity also clones a
            // Component together with its object.
            var root = (GameObject)(Object)original;
            GameObject copy = CopyTree(root, map);
            copy.name = root.name + "(Clone)";
            // Every instance field is copied here, private ones included, while Unity's
            // Instantiate copies only serialized fields and leaves the rest at their initial
            // values.
            foreach (var pair in map.Where(p => p.Key is Component))
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            foreach (var child in original.transform.children)
                CopyTree(child.gameObject, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is IDictionary)
                return Activator.CreateInstance(value.GetType(), value);
            if (!(value is IList list))
                return value;
            var items = list.Cast<object>().Select(item => Remap(item, map)).ToArray();
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), items.Length);
                Array.Copy(items, copy, items.Length);
                return copy;
            }
            var newList = (IList)Activator.CreateInstance(value.GetType());
            foreach (var item in items) newList.Add(item);
            return newList;
        }

        /// <summary>
        /// Destruction takes effect at once here, so the object equals null right away, while Unity
        /// destroys it after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (var child in gameObject.transform.children.ToList()) Destroy(child.gameObject);
                foreach (var component in gameObject.components) component.destroyed = true;
            }
            else if (obj is Component component)
                component.gameObject.components.Remove(component);
            if (obj != null) obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.Scene().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool isPrefab;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool InScene => !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.InScene);

        /// <summary>
        /// Only the flag changes here, while Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Like the engine's serializer, null public lists and arrays get an empty value.</summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (field.GetValue(component) == null && typeof(IList).IsAssignableFrom(field.FieldType))
                    field.SetValue(component, field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : Activator.CreateInstance(field.FieldType));
            return Attach(component);
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.Where(c => !c.destroyed).SelectMany(c => c.gameObject.Tree()));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        /// <summary>
        /// Inactive children are searched too, unlike Unity, which skips them unless
        /// includeInactive is passed.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => Tree().SelectMany(o => o.components).OfType<T>().ToArray();

        /// <summary>
        /// A tag that is not defined gives an empty array, and FindGameObjectWithTag gives null,
        /// unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.Scene().Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>Calls the named method, public or not, on each component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message with no receiver is ignored here, while Unity by default logs an error.
            foreach (var component in components.ToList()) Host.Call(component, methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            // The local position is kept, so the world position shifts with the new parent, while
            // Unity's parent setter keeps the world position.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only the parent's position is applied here, not its rotation or scale as in Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion localRotation
        {
            get => Quaternion.Euler(localEulerAngles);
            set => localEulerAngles = value.eulerAngles;
        }

        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            double toDegrees = 180 / Math.PI;
            localEulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * toDegrees), (float)(Math.Atan2(d.x, d.z) * toDegrees), 0);
        }

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name && !c.destroyed);
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield.</summary>
        public void StartCoroutine(IEnumerator routine) => Host.Resume(new Host.Routine { owner = this, routine = routine });

        /// <summary>Starts the named coroutine method under its name.</summary>
        public void StartCoroutine(string methodName) => Host.Resume(new Host.Routine { owner = this, name = methodName, routine = (IEnumerator)Host.Call(this, methodName, null) });

        /// <summary>Stops every coroutine this behaviour started under that name.</summary>
        public void StopCoroutine(string methodName) => Host.routines.RemoveAll(r => r.owner == this && r.name == methodName);

        public void Invoke(string methodName, float time) => StartCoroutine(CallLater(methodName, time));

        IEnumerator CallLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Host.Call(this, methodName, null);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so every run gives the same numbers, while Unity seeds differently each
        /// run.
        /// </summary>
        static readonly System.Random random = new System.Random(0);

        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process, while Unity writes PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>The game's art is not here: a load gives a blank asset named after its path.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }
        public bool GetBool(string name) => GetFloat(name) != 0;
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) => parameters.TryGetValue(name, out var value) ? value : 0;
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) => (int)GetFloat(name);
        /// <summary>
        /// A trigger stays set until overwritten here, while Unity clears it when a transition uses
        /// it; any name is accepted, where Unity warns on undeclared parameters.
        /// </summary>
        public void SetTrigger(string name) { SetBool(name, true); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionZ = 2,
        FreezeRotation = 4
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// No physics runs here, so gravity and constraints are only stored, unlike Unity's
        /// Rigidbody.
        /// </summary>
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop here, while Unity clears it once the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>Each frame an enabled agent walks straight toward its destination at its speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed;
        public Vector3 destination;
        internal bool hasDestination;

        public void SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
        }

        internal void Walk(float deltaTime)
        {
            float distance = Vector3.Distance(transform.position, destination);
            if (hasDestination && distance > 0)
                transform.position = Vector3.Lerp(transform.position, destination, speed * deltaTime / distance);
        }
    }

    /// <summary>The host's part: the scene, frames, and a reset between runs.</summary>
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator routine;
            public double wakeAt;
            public int wakeFrame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static double now;
        static int frame;

        internal static IEnumerable<GameObject> Scene() => objects.Where(o => o.InScene).ToList();

        /// <summary>Takes a root object out of the scene, so it is only copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.isPrefab = true;
            return gameObject;
        }

        /// <summary>Plays frames of the given length: Start before a script's first Update, then
        /// Update, the agents' walk and the coroutines and invokes that are due.</summary>
        public static void Play(int frames, float seconds = 0.02f)
        {
            for (int i = 0; i < frames; i++)
            {
                frame++;
                now += seconds;
                Time.time = (float)now;
                Time.deltaTime = seconds;
                var live = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
                foreach (var behaviour in live.Where(b => !b.started && !b.destroyed))
                {
                    behaviour.started = true;
                    if (Call(behaviour, "Start", null) is IEnumerator routine) behaviour.StartCoroutine(routine);
                }
                foreach (var behaviour in live.Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy))
                    Call(behaviour, "Update", null);
                foreach (var agent in Object.FindObjectsOfType<NavMeshAgent>().Where(a => a.enabled))
                    agent.Walk(seconds);
                foreach (var routine in routines.ToList())
                    if (routines.Contains(routine) && (routine.wakeFrame > 0 ? frame >= routine.wakeFrame : now + 1e-6 >= routine.wakeAt))
                        Resume(routine);
            }
        }

        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            // A routine stops only when its owner is destroyed, while Unity also stops coroutines
            // when the object is deactivated.
            if (routine.owner.destroyed || !routine.routine.MoveNext()) return;
            var wait = routine.routine.Current as WaitForSeconds;
            // Anything but WaitForSeconds, WaitForEndOfFrame included, resumes on the next frame,
            // while Unity resumes WaitForEndOfFrame at the end of the same frame.
            routine.wakeFrame = wait == null ? frame + 1 : 0;
            routine.wakeAt = wait == null ? now : now + wait.seconds;
            routines.Add(routine);
        }

        internal static object Call(Component target, string methodName, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                if (method == null) continue;
                try
                {
                    return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            return null;
        }

        /// <summary>Clears the scene, the routines, the time and PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (var gameObject in objects) Object.Destroy(gameObject);
            objects.Clear();
            routines.Clear();
            now = 0;
            frame = 0;
            Time.time = 0;
            PlayerPrefs.DeleteAll();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
