// Stand-in for Unity's engine: objects, components, the hierarchy, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// There is no == override: unlike in Unity, a destroyed object does not compare equal to null
    /// here.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Unity's ToString adds the type in brackets after the name; here it is the name alone.
        /// </summary>
        public override string ToString() => name;

        /// <summary>
        /// A GameObject is copied with its whole hierarchy and Awake runs on the copy at once; a
        /// ScriptableObject is copied field by field.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is ScriptableObject)
            {
                var copy = ScriptableObject.CreateInstance(original.GetType());
                CopyFields(original, copy, new Dictionary<Object, Object>(), typeof(ScriptableObject));
                copy.name = original.name + "(Clone)";
                return (T)(Object)copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CopyHierarchy((GameObject)(Object)original, map);
            root.name = original.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, typeof(Component));
            }
            PlayerLoop.AwakeHierarchy(root);
            return (T)(Object)root;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            var transform = ((GameObject)(Object)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Unity also removes a component passed to Destroy; this stub ignores anything that is
            // not a GameObject.
            if (obj is GameObject gameObject) PlayerLoop.destroyQueue.Add(gameObject);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var component in PlayerLoop.SceneComponents())
            {
                if (component is T found) return found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var component in PlayerLoop.SceneComponents())
            {
                if (component is T t) found.Add(t);
            }
            return found.ToArray();
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.active = source.active;
            copy.transform.localPosition = source.transform.localPosition;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            foreach (var component in source.components)
            {
                if (component is Transform) continue;
                var newComponent = (Component)Activator.CreateInstance(component.GetType());
                newComponent.gameObject = copy;
                copy.components.Add(newComponent);
                map[component] = newComponent;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        /// <summary>
        /// Copies the public and [SerializeField] fields, as Unity's serializer does; references
        /// into the copied hierarchy point at the copies.
        /// </summary>
        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, Type stop)
        {
            for (var type = source.GetType(); type != stop; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity does not copy public fields marked [NonSerialized]; this stub copies
                    // every public field.
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        field.SetValue(target, CopyValue(field.GetValue(source), map));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj) return map.TryGetValue(obj, out var mapped) ? mapped : obj;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain serializable class, is shared
            // with the original here, whereas Unity gives the copy its own instance.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        private static int _nextId;
        private readonly int _id = ++_nextId;

        public string tag = "Untagged";
        /// <summary>A prefab is a template outside the scene: no messages, not found.</summary>
        public bool prefab;
        internal bool active = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            PlayerLoop.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene
        {
            get
            {
                var root = transform;
                while (root.parent != null) root = root.parent;
                return !destroyed && !root.gameObject.prefab;
            }
        }

        public int GetInstanceID() => _id;

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            active = value;
            if (value && inScene && activeInHierarchy) PlayerLoop.AwakeHierarchy(this);
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var component in components)
            {
                if (component is T t) found.Add(t);
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake at once when a component is added to an active object; this stub
            // calls nothing here.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>The object and its active descendants, enabled or not.</summary>
        public T GetComponentInChildren<T>()
        {
            var found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform transform, List<T> found)
        {
            // The starting object's own components are added even when it is inactive, which
            // Unity's GetComponentsInChildren skips by default.
            found.AddRange(transform.gameObject.GetComponents<T>());
            foreach (var child in transform.children)
            {
                if (child.gameObject.active) Collect(child, found);
            }
        }
    }

    /// <summary>
    /// World position only: a child keeps its offset from its parent, and neither rotation nor
    /// scale passes down the hierarchy.
    /// </summary>
    public sealed class Transform : Component
    {
        private Transform _parent;
        internal Vector3 localPosition;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Transform parent => _parent;
        public int childCount => children.Count;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        /// <summary>Keeps the world position, as Unity does by default.</summary>
        public void SetParent(Transform parent)
        {
            var world = position;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>A direct child by name, hidden ones included.</summary>
        public Transform Find(string name) => children.Find(child => child.name == name);

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine at once up to its first yield; the player loop runs the rest.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (PlayerLoop.Step(coroutine)) PlayerLoop.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type);
            instance.name = "";
            return instance;
        }
    }
}
