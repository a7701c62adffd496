// Stand-in for the Unity engine (not rebuilt): objects, components and transforms of one static
// scene, with only the members that the game's scripts and example/ call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Application.destroys.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            ((GameObject)obj).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (GameObject g in GameObject.scene)
            {
                T component = g.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return null;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            List<Component> copies = new List<Component>();
            GameObject copy = source.Clone(null, position - source.transform.position, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.rotation = rotation;
            foreach (Component c in copies)
            {
                Application.Send(c, "Awake");
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject target)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            MonoBehaviour behaviour = copy as MonoBehaviour;
            if (behaviour != null)
            {
                behaviour.started = false;
            }
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Application.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
            }
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (scene.Contains(this))
            {
                Application.Send(component, "Awake");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                T component = c as T;
                if (component != null && !c.destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
            {
                Application.Send(c, methodName);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject g in scene)
            {
                if (g.name == name)
                {
                    return g;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.FindAll(g => g.tag == tag).ToArray();
        }

        internal GameObject Clone(Transform parent, Vector3 offset, List<Component> copies)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.transform.position = transform.position + offset;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.parent = parent;
            foreach (Component c in components)
            {
                if (!(c is Transform))
                {
                    Component component = c.CopyTo(copy);
                    copy.components.Add(component);
                    copies.Add(component);
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform, offset, copies);
            }
            return copy;
        }

        // Takes the object and its children out of the scene; destroyed says whether they are gone
        // for good or kept as a prefab.
        internal void Remove(bool destroy)
        {
            scene.Remove(this);
            destroyed = destroy;
            foreach (Component c in components)
            {
                c.destroyed = destroy;
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Remove(destroy);
            }
            if (destroy)
            {
                transform.parent = null;
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 move = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position = child.worldPosition + move;
                }
            }
        }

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

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
