// Stand-in for the Unity engine: objects, components, game objects and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Gone => destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.Gone;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            // Only the root's components are copied, and MemberwiseClone keeps their references,
            // whereas Unity clones the whole hierarchy and remaps references inside it to the
            // copy.
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(clone);
            }
            Engine.Wake(copy);
            return copy;
        }

        public static void Destroy(GameObject g) => Engine.doomed.Add(g);

        public static void DontDestroyOnLoad(GameObject g) => g.kept = true;

        public static T FindObjectOfType<T>() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => destroyed || gameObject.Gone;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, kept;
        internal List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends no OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Wake(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Adding to an active object runs no Awake or OnEnable here, unlike Unity.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Transform : Component
    {
        /// <summary>
        /// Unlike Unity, position, rotation and scale ignore the parent, so children don't move
        /// with it.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform up;

        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
    }
}
