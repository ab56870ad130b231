/*
 * Plain stand-in for the Unity engine, written for this project: not Unity's code. The object
 * model: objects that equal null once destroyed, game objects with their components, and transforms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && Dead(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, position, rotation);

        // Destroys at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj) Host.doomed.Add(obj);
        }

        /// <summary>
        /// Unity applies this only to root objects and warns otherwise; here a child is marked too,
        /// though its scene still follows its parent.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) =>
            (target is Component c ? c.gameObject : (GameObject)target).sceneName = "DontDestroyOnLoad";

        public static T FindObjectOfType<T>() where T : Object => FindObjectOfType<T>(false);
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object =>
            Host.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        // Copies the whole hierarchy with every field of every component; references inside it point at the copies.
        static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, null, map);
            // Every instance field not marked NonSerialized is copied, private ones included,
            // where Unity copies only serialized fields, that is, public ones or those marked
            // SerializeField.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = position == null ? source.transform.rotation : rotation;
            if (copy.activeInHierarchy) Host.Activate(copy, true);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, m_Active = source.activeSelf };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array array)
            {
                var items = (Array)array.Clone();
                for (int i = 0; i < items.Length; i++) items.SetValue(Map(items.GetValue(i), map), i);
                return items;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var items = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) items.Add(Map(item, map));
                return items;
            }
            // Values other than Unity objects, arrays and generic lists pass through unchanged, so
            // a plain class instance is shared by the original and the copy; Unity copies
            // serializable classes by value.
            return value;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool m_Active = true;
        internal string sceneName = Host.activeScene;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public SceneManagement.Scene scene => new SceneManagement.Scene(transform.parent == null ? sceneName : transform.parent.gameObject.scene.name);

        public void SetActive(bool value)
        {
            if (destroyed) throw new MissingReferenceException($"The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy) Host.Activate(this, value);
        }

        internal Component Attach(Component component)
        {
            component.m_GameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Attach((Component)Activator.CreateInstance(typeof(T), true));
            if (component is MonoBehaviour b && !Host.loading && activeInHierarchy) Host.Awaken(b);
            return component;
        }

        // As in Unity, only a component type or an interface can be asked for.
        public T GetComponent<T>() => typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T).IsInterface
            ? components.OfType<T>().FirstOrDefault()
            : throw new ArgumentException($"GetComponent asks for {typeof(T).Name}, which is neither a component nor an interface");
        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) return default;
            if (GetComponent<T>() is T found) return found;
            foreach (var child in transform.children)
                if (child.GetComponentInChildren<T>(includeInactive) is T inChild) return inChild;
            return default;
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy) Host.Send(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
    }

    public abstract class StateMachineBehaviour : Object { }

    // A child follows its parent's position and rotation; scale is kept, not applied.
    public class Transform : Component
    {
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Transform m_Parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent => m_Parent;

        public Vector3 position
        {
            get => m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition;
            set => localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
            set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var (pos, rot, was) = (position, rotation, gameObject.activeInHierarchy);
            m_Parent?.children.Remove(this);
            m_Parent = p;
            p?.children.Add(this);
            if (worldPositionStays) (position, rotation) = (pos, rot);
            if (was != gameObject.activeInHierarchy) Host.Activate(gameObject, !was);
        }
    }
}
