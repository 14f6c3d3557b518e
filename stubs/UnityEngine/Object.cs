// Stand-in for the Unity engine: objects, components and transforms, written from this game's
// scripts. Not Unity's code; only the members the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661 // == compares as Unity does; Equals stays by reference

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        internal virtual bool IsDestroyed => destroyed;

        static bool Alive(Object o) => !(o is null) && !o.IsDestroyed;

        public static bool operator ==(Object a, Object b) =>
            b is null ? !Alive(a) : a is null ? !Alive(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => Alive(o);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original, null);
            Transform t = Owner(copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Copies the object with its children and its components' field values. References
        /// between the copied objects are pointed at the copies.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(Owner(original), map);
            copy.name += "(Clone)";
            const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(fields))
                        if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped))
                            f.SetValue(c, mapped);
            copy.transform.parent = parent;
            GameObject.Wake(copy);
            return (T)map[original];
        }

        static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                // The copy is shallow and takes every field, so list and array fields are shared
                // with the original and private unserialized state carries over; Unity copies only
                // serialized fields and gives the clone its own lists and arrays.
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        /// <summary>
        /// Destroys the object at the end of the frame, or once the delay has passed.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            // Only a GameObject can be destroyed here, since a component fails the cast and
            // throws; Unity's Destroy on a component removes just that component.
            PlayerLoop.destroys.Add(((GameObject)obj, Time.time + t));
        }

        public static T FindObjectOfType<T>() =>
            GameObject.scene.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// A prefab and its children are not in the scene: they neither wake nor update.
        /// </summary>
        internal bool inScene => transform.parent is null ? !prefab : transform.parent.gameObject.inScene;

        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.inScene && g.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType))
                    AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        /// <summary>
        /// Runs Awake once on each component of an active object in the scene and its children.
        /// </summary>
        internal static void Wake(GameObject g)
        {
            if (!g.inScene || !g.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                PlayerLoop.Send(b, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList())
                Wake(child.gameObject);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool IsDestroyed => gameObject.destroyed;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// Position has no local part, so moving a parent does not move its children; in Unity a
        /// child's world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation, Space relativeTo) => position += translation;

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            // The loop never looks at what the routine yields and steps it once each frame; in
            // Unity a yielded wait instruction decides when the routine resumes.
            if (routine.MoveNext())
                PlayerLoop.coroutines.Add((this, routine, false));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.coroutines.Add((this, Repeat(methodName, Time.time + time, repeatRate), true));
        }

        public void CancelInvoke()
        {
            PlayerLoop.coroutines.RemoveAll(r => ReferenceEquals(r.owner, this) && r.invoke);
        }

        IEnumerator Repeat(string methodName, float next, float rate)
        {
            while (true)
            {
                if (Time.time >= next)
                {
                    next += rate;
                    PlayerLoop.Send(this, methodName);
                }
                yield return null;
            }
        }
    }
}
