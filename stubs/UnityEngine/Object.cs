// Stand-in for the Unity engine (UnityEngine): objects, components and the messages they receive.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { Player.destroyQueue.Add((GameObject)obj); }

        /// <summary>A resource gives a fresh object from its registered builder.</summary>
        public static Object Instantiate(Object original) { return Player.Build(((Resource)original).build); }

        // As in the engine, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a is { destroyed: false } ? a : null, b is { destroyed: false } ? b : null);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    internal sealed class Resource : Object
    {
        internal System.Func<GameObject> build;
    }

    public sealed class GameObject : Object
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();
        private bool m_active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get { return m_active; } }
        internal bool activeInHierarchy { get { return m_active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SetActive(bool value) { m_active = value; }

        /// <summary>Awake runs at once, or after the scene is built while one is being built.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Player.Awake(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToArray())
            {
                Player.Call(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>What the show command prints of this component, if anything.</summary>
        internal virtual string Describe() { return null; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine up to its first yield at once, then on each frame.</summary>
        public void StartCoroutine(IEnumerator routine) { Player.StartCoroutine(this, routine); }
    }

    public sealed class Transform : Component
    {
        private Transform m_parent;
        private Vector3 m_localEulerAngles;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Each angle is kept in [0, 360).</summary>
        public Vector3 localEulerAngles
        {
            get { return m_localEulerAngles; }
            set { m_localEulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                m_parent?.children.Remove(this);
                m_parent = value;
                m_parent?.children.Add(this);
            }
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0f ? (angle + 360f) % 360f : angle;
        }

        internal override string Describe() { return m_localEulerAngles.z != 0f ? "z=" + m_localEulerAngles.z.ToString("0.#") : null; }
    }
}
