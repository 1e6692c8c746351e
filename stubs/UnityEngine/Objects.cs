// Stand-in for the Unity engine, not Unity's code: the objects, components and scripts that the game
// uses, written from the game's calls so that the scripts build and run without the engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Only a GameObject can be cloned here, since any other object fails the cast; Unity's
        /// Instantiate also takes a component, cloning its whole GameObject and returning the
        /// matching component of the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) Engine.doomed.Add(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool asset;

        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && !asset && !destroyed
            && (transform.parentField == null || transform.parentField.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.live.Add(this);
        }

        /// <summary>
        /// The component is not woken, enabled or queued for Start here, so the loop sends it no
        /// Update until its object is activated again; Unity runs Awake and OnEnable inside
        /// AddComponent on an active object and Start before its next Update.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Engine.Subtree(this, true).SelectMany(g => g.components.OfType<T>()).ToArray();

        public void SendMessage(string methodName) => Engine.Send(new[] { this }, methodName);
        public void BroadcastMessage(string methodName) => Engine.Send(Engine.Subtree(this, true), methodName);

        /// <summary>Name or "A/B/C" path; active objects only.</summary>
        public static GameObject Find(string path)
        {
            string first = path.Split('/')[0], rest = path.Contains('/') ? path.Substring(first.Length + 1) : null;
            foreach (var root in Engine.live.ToList())
            {
                if (root.name != first || !root.activeInHierarchy) continue;
                var found = rest == null ? root.transform : root.transform.Find(rest);
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }

        internal GameObject Copy()
        {
            var copy = new GameObject(name) { tag = tag, activeSelfField = activeSelfField };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (var c in components.Where(c => !(c is Transform)))
            {
                var clone = c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var child in transform.children)
            {
                var childCopy = child.gameObject.Copy();
                childCopy.transform.parentField = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);

        /// <summary>
        /// A shallow member-by-member copy: a list or other reference field is shared by the
        /// original and the clone, and references to objects inside the copied hierarchy still
        /// point into the original; Unity's Instantiate copies serialized fields deeply, remaps
        /// such internal references to the copies and does not copy non-serialized fields.
        /// </summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.Cancel(this, null);
        public void CancelInvoke(string methodName) => Engine.Cancel(this, methodName);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null));
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        internal override Component Clone()
        {
            var clone = (MonoBehaviour)base.Clone();
            clone.awoken = clone.started = false;
            return clone;
        }
    }

    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // No scale exists in this stub, so a world position is only the parent's position plus
            // the rotated local position; Unity's Transform also multiplies by the parents'
            // localScale.
            get => parentField == null ? localPosition : parentField.position + parentField.rotation * localPosition;
            set => localPosition = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * (value - parentField.position);
        }

        public Quaternion rotation
        {
            get => parentField == null ? localRotation : parentField.rotation * localRotation;
            set => localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;

        /// <summary>Keeps the world position, as the engine does.</summary>
        public Transform parent
        {
            get => parentField;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                bool was = gameObject.activeInHierarchy;
                parentField?.children.Remove(this);
                parentField = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                if (value != null && value.gameObject.asset) Engine.MakeAsset(gameObject);
                if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !was);
            }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Name or "A/B/C" path below this one; inactive children included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.gameObject.name == part)) == null) return null;
            return t;
        }

        public Transform FindChild(string path) => Find(path);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public sealed class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
