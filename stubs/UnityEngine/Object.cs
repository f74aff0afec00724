// Stand-in for the engine: objects, game objects, components and behaviours, with only the members
// that the game's scripts call. Nothing is rendered; the host drives everything through Engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get { return ownName; } set { ownName = value; } }
        internal virtual bool gone { get { return destroyed; } }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.gone, bNull = b is null || b.gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, Time.time + t); }
        public static void DontDestroyOnLoad(Object obj) { ((obj as GameObject) ?? ((Component)obj).gameObject).kept = true; }

        // The copy is active and awake: a prefab is kept out of play by leaving it inactive.
        public static T Instantiate<T>(T original) where T : Object
        {
            Component part = original as Component;
            GameObject source = part is null ? (GameObject)(object)original : part.gameObject;
            GameObject copy = Copy(source, null);
            copy.name = source.name + "(Clone)";
            // Unity gives the clone the original's active state instead, so an inactive original
            // makes an inactive clone.
            copy.activeSelf = true;
            Engine.Awake(copy);
            return part is null ? (T)(object)copy : (T)(object)copy.components[source.components.IndexOf(part)];
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.position = source.transform.position;
            copy.transform.parent = parent;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // This is a shallow copy: arrays, lists and references to objects inside the
                // copied hierarchy still point at the original's. Unity copies arrays and lists
                // and points such references at the clone's own parts.
                Component k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is Behaviour b) b.started = false;
                copy.components.Add(k);
            }
            foreach (Transform child in source.transform.children.ToList()) Copy(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; internal set; } = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        internal bool active { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.active); } }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (active) Engine.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Inactive children are searched too. Unity's overload without arguments returns only
        /// components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// A name with slashes is compared as it stands, with none of Unity's path lookup.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.active && g.name == name); }

        // The host's way to deliver collisions and triggers: calls the method on each MonoBehaviour.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool gone { get { return destroyed || gameObject.destroyed; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }
        public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName); }
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 eulerAngles;

        // A world position; moving a transform moves its children with it.
        public Vector3 position { get { return worldPosition; } set { Shift(value - worldPosition); } }

        void Shift(Vector3 delta)
        {
            worldPosition = worldPosition + delta;
            foreach (Transform child in children) child.Shift(delta);
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
        public void Translate(float x, float y, float z) { position = position + new Vector3(x, y, z); }
        public void Rotate(float x, float y, float z) { eulerAngles = eulerAngles + new Vector3(x, y, z); }
        /// <summary>
        /// Only the position is subtracted; rotation and scale are ignored, unlike in Unity.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }
    }
}
