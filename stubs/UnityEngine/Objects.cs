// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour). It is not Unity: a plain tree of named objects with no drawing, whose frames are
// driven by Host. Only the members that the game's scripts use are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// Gives the bare name; Unity's ToString also appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj)
        {
            if (obj != null) Host.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of whatever tree the target is in; Unity applies DontDestroyOnLoad
            // only to root objects and warns for a child.
            go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>
        /// Copies a GameObject with its children and components, field values included; references
        /// to objects inside the copied tree point at their copies. The copies get Awake.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here, and any other Object throws
            // InvalidCastException; Unity also accepts a component, clones its whole object and
            // returns the copied component.
            var source = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var copy = GameObject.Clone(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var component in map.Values.OfType<Component>())
            {
                for (var type = component.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out var mapped))
                            field.SetValue(component, mapped);
                    }
                }
            }
            copy.Wake();
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        internal bool keepOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            // Every object gets a RectTransform here, where Unity gives a plain Transform to
            // objects created this way.
            var t = new RectTransform();
            t.gameObject = this;
            components.Add(t);
            Host.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool IsAsset { get { return transform.root.gameObject.asset; } }
        internal bool Live { get { return !destroyed && activeInHierarchy && !IsAsset; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Activation only runs Awake; no OnEnable or OnDisable is ever called, unlike Unity.
            if (value) Wake();
        }

        /// <summary>Awake for every component in this tree that is now active and has not had it.</summary>
        internal void Wake()
        {
            if (!Live) return;
            foreach (var behaviour in GetComponentsInChildren<MonoBehaviour>())
                behaviour.AwakeOnce();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (Live && component is MonoBehaviour behaviour) behaviour.AwakeOnce();
            return component;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeSelf) return;
            found.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children) Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren<Component>().FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// Calls the method of that name, of any access, on every component that has one taking no
        /// argument or one. Without a receiver and without DontRequireReceiver, an error is logged.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var component in components.ToArray())
                received |= Host.Call(component, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var component in t.gameObject.components.ToArray())
                    received |= Host.Call(component, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessageUpwards " + methodName + " has no receiver on " + name);
        }

        /// <summary>
        /// An active object by name, or by a path of names such as "A/B" read from the bottom up.
        /// As in Unity, only the engine's thread may call it.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (Thread.CurrentThread != Host.mainThread) throw new InvalidOperationException("Find can only be called from the main thread.");
            var path = name.Trim('/').Split('/');
            foreach (var go in Host.objects.ToArray())
            {
                if (!go.Live) continue;
                var t = go.transform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.name == path[i]) { t = t.parent; i--; }
                if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
            }
            return null;
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            source.transform.CopyTo(copy.transform);
            if (parent != null) copy.transform.SetParent(parent);
            foreach (var component in source.components.Skip(1))
            {
                var clone = component.CloneFor(copy);
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        internal void DestroyNow()
        {
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyNow();
            if (transform.parent != null) transform.parent.children.Remove(transform);
            foreach (var component in components) component.destroyed = true;
            destroyed = true;
            Host.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }

        internal virtual Component CloneFor(GameObject go)
        {
            // The clone copies every field, private and non-serialized ones included, while
            // Unity's Instantiate copies only serialized fields.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = go;
            return copy;
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessageUpwards(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void AwakeOnce()
        {
            if (awoken) return;
            awoken = true;
            Host.Call(this, "Awake", null);
        }

        internal override Component CloneFor(GameObject go)
        {
            var copy = (MonoBehaviour)base.CloneFor(go);
            copy.awoken = copy.started = false;
            return copy;
        }

        /// <summary>Runs the routine to its first yield now; the host resumes it once a frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine, owner = this };
            // The value the routine yields is never read: the host resumes it every frame, so a
            // WaitForSeconds or a nested coroutine lasts just one frame, unlike Unity.
            if (routine.MoveNext()) Host.coroutines.Add(coroutine);
            return coroutine;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform root { get { return parent == null ? this : parent.root; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            // Adds local offsets up the tree only; the parent scale and rotation that Unity
            // applies are ignored.
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            // The local position is kept, so the world position shifts with the new parent;
            // Unity's SetParent keeps the world position by default.
            parent = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A descendant by a path of child names such as "a/b"; inactive children count.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }

        /// <summary>
        /// Subtracts the world position only, leaving out the scale and rotation that Unity's
        /// InverseTransformPoint undoes.
        /// </summary>
        public Vector3 InverseTransformPoint(float x, float y, float z) { return new Vector3(x, y, z) - position; }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal virtual void CopyTo(Transform copy)
        {
            copy.localPosition = localPosition;
            copy.localScale = localScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }

        /// <summary>The layout position, kept as the x and y of localPosition.</summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        internal override void CopyTo(Transform copy)
        {
            base.CopyTo(copy);
            var rect = (RectTransform)copy;
            rect.sizeDelta = sizeDelta;
            rect.anchorMin = anchorMin;
            rect.anchorMax = anchorMax;
        }
    }
}
