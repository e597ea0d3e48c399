// Stand-in for the Unity engine: not the engine, only the object, component and message members that
// src/ calls, doing the engine's work for them for real (Awake, Start, Update and the trigger messages
// sent by name, coroutines, Instantiate and Destroy). The host's side is marked as such.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// This Object has no == overload, so a destroyed object does not equal null here, unlike
    /// Unity's Object, whose == reports destroyed objects as null.
    /// </summary>
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Clone(original);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone(original);
            // Here the position and rotation are set after the copy has woken, so its Awake sees
            // the template's place; Unity places the copy before Awake.
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only GameObjects are removed in this stub, and destroying a component does nothing,
            // while Unity removes the component.
            if (obj is GameObject go)
                Engine.doomed.Add(go);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            // No OnEnable or OnDisable is sent here, unlike Unity; only Awake, for scripts that
            // newly come alive.
            Engine.Wake(this);
        }

        // The host's side, as the editor adds a component: it wakes at once in an active object.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (transform != null)
                Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            if (destroyed)
                throw new InvalidOperationException("The object " + name + " has been destroyed but is still being used.");
            return components.OfType<T>().FirstOrDefault();
        }

        // The host's side, for the event system's part.
        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // Searches this object and its active children.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = gameObject.components.OfType<T>().ToList();
            for (int i = 0; i < transform.childCount; i++)
                if (transform.GetChild(i).gameObject.activeSelf)
                    found.AddRange(transform.GetChild(i).GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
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

    // Runs to its next yield once a frame, after Update; WaitForSeconds counts scaled time.
    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        float resumeAt;
        int lastFrame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            if (!owner.gameObject.activeInHierarchy)
                done = true;
            if (done || lastFrame == Engine.frame || Time.time < resumeAt)
                return;
            lastFrame = Engine.frame;
            // Here any yield other than WaitForSeconds, a nested coroutine included, resumes the
            // next frame, while Unity waits for a yielded coroutine to finish.
            if (!routine.MoveNext())
                done = true;
            else if (routine.Current is WaitForSeconds wait)
                resumeAt = Time.time + wait.seconds;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Keeps the world position and puts this last among the new parent's children.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            // Only the world position is kept: the world rotation changes with the new parent,
            // while Unity's SetParent keeps it too.
            position = world;
            Engine.Wake(gameObject);
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>
        /// This Transform has no scale, so a parent's scale never affects positions here, unlike
        /// Unity.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        // Along the object's own axes.
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }
    }

    // The host's side: the objects of the loaded scene and the frame that drives them.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Live())
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine)
                        b.StartCoroutine(routine);
                }
            Physics.Step();
            foreach (MonoBehaviour b in Live())
                if (b.started && Runs(b))
                    Send(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (GameObject go in doomed.ToArray())
                Remove(go);
            doomed.Clear();
            Input.key = null;
            Input.mouse = false;
            int scene = SceneManager.pending;
            SceneManager.pending = -1;
            if (scene >= 0)
            {
                foreach (GameObject go in objects.ToArray())
                    go.destroyed = true;
                objects.Clear();
                coroutines.Clear();
                SceneManager.builders[scene]();
            }
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Runs(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy;
        }

        // Sends a message by name to one script, as the engine calls its private methods.
        internal static object Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method == null ? null : method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // As the engine does, a script's exception goes to the log and the frame goes on.
                Debug.Log(e.InnerException);
                return null;
            }
        }

        // Awake for each script of an object that has come alive, and of its children.
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            for (int i = 0; i < go.transform.childCount; i++)
                Wake(go.transform.GetChild(i).gameObject);
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (GameObject part in Tree(go).ToList())
            {
                // No OnDestroy is sent, unlike Unity.
                part.destroyed = true;
                objects.Remove(part);
            }
            go.transform.SetParent(null);
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            for (int i = 0; i < go.transform.childCount; i++)
                foreach (GameObject child in Tree(go.transform.GetChild(i).gameObject))
                    yield return child;
        }

        // Copies a whole hierarchy with its components and their fields; a field that points inside
        // the original points at the same part of the copy. The copy is live at once.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            copy.SetActive(original.active);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (parent == null)
                go.active = false;
            else
            {
                go.active = source.active;
                go.transform.SetParent(parent);
            }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component k = (Component)Activator.CreateInstance(c.GetType());
                    k.gameObject = go;
                    go.components.Add(k);
                    map[c] = k;
                }
            for (int i = 0; i < source.transform.childCount; i++)
                CopyTree(source.transform.GetChild(i).gameObject, go.transform, map);
            return go;
        }

        // As the engine serializes: public and [SerializeField] fields of scripts, all of its own parts.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Engine).Assembly)
                        f.SetValue(to, Remap(f.GetValue(from), map));
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
                return null;
            if (map.TryGetValue(value, out object mapped))
                return mapped;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            // Any other object, such as an instance of a plain class, is shared with the original
            // here, while Unity copies serializable classes by value.
            return value;
        }
    }
}
