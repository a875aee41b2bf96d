// Stand-in for the Unity 4 engine: Object, GameObject, Component, MonoBehaviour and Transform,
// with only the members that the game's scripts and Play call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
    /// <summary>
    /// Keeps every GameObject in Engine.objects, with components in a list and the tree on
    /// Transform. A destroyed object compares equal to null. Destroy only queues the object with a
    /// due time in Engine.doomed, and Instantiate copies the tree through Clone.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(Alive(a), Alive(b));
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        static Object Alive(Object o) { return ReferenceEquals(o, null) || o.destroyed ? null : o; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj != null) Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here. Unity also accepts a component and copies its
            // GameObject.
            GameObject copy = ((GameObject)original).Clone();
            copy.name += "(Clone)";
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value) { activeSelf = value; }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

        static IEnumerable<GameObject> Active { get { return Engine.objects.Where(g => g.activeInHierarchy); } }
        /// <summary>
        /// Names are matched whole, so a path with slashes finds nothing, unlike Unity, which
        /// follows the path.
        /// </summary>
        public static GameObject Find(string name) { return Active.FirstOrDefault(g => g.name == name); }
        public static GameObject FindWithTag(string tag) { return Active.FirstOrDefault(g => g.tag == tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Active.Where(g => g.tag == tag).ToArray(); }

        // Copies the hierarchy with its components and their field values.
        internal GameObject Clone()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                // Fields that refer to other objects keep pointing at the originals, whereas Unity
                // points references inside the copied hierarchy at the copies.
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone().transform.Attach(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
        public GUITexture guiTexture { get { return gameObject.guiTexture; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }

        public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }
        public void StartCoroutine(string methodName, object value)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
                return;
            }
            Engine.Run(this, (System.Collections.IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 euler;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        // Plain: a child's world position is its parent's plus localPosition.
        public Vector3 position
        {
            // The parent's rotation and scale are ignored, unlike Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Quaternion.Wrap(value.x), Quaternion.Wrap(value.y), Quaternion.Wrap(value.z)); }
        }
        public Quaternion rotation
        {
            get { return Quaternion.Euler(euler.x, euler.y, euler.z); }
            set { eulerAngles = value.eulerAngles; }
        }
        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Attach(value);
                position = p;
            }
        }
        internal void Attach(Transform to)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = to;
            if (to != null) to.children.Add(this);
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only direct children are searched, by exact name, while Unity also follows
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
        public Transform FindChild(string name) { return Find(name); }
    }
}
