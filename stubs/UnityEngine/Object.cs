// Stand-in for the Unity engine (not Unity itself): the object model the game's scripts use.
// Objects, components and their messages; the frame loop that sends them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        internal bool dontDestroyOnLoad;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) { c.gameObject.name = value; } else { objectName = value; } }
        }

        /// <summary>
        /// Unity's equality: a destroyed object equals null.
        /// </summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed;
            bool yNull = y is null || y.destroyed;
            if (xNull || yNull) { return xNull && yNull; }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            // This compares references only, so a destroyed object's Equals(null) is false. In
            // Unity, Equals treats a destroyed object as null, the same way == does.
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal object CloneFields()
        {
            return MemberwiseClone();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Host.Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Host.Clone(original, parent, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Host.Clone(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Host.Clone(original, parent, position, rotation);
        }

        /// <summary>
        /// Destroys the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Component c = target as Component;
            GameObject go = c != null ? c.gameObject : target as GameObject;
            go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindAnyObjectByType<T>() where T : Object
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (go.activeInHierarchy && go is T found) { return found; }
                T component = go.activeInHierarchy ? go.GetComponent<T>() : null;
                if (component != null) { return component; }
            }
            return null;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool isAsset;
        bool active = true;
        internal List<Component> components = new List<Component>();

        public Transform transform { get; internal set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !isAsset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == active) { return; }
            if (value)
            {
                active = true;
                Host.Activate(this);
            }
            else
            {
                Host.Deactivate(this);
                active = false;
            }
        }

        public bool CompareTag(string otherTag)
        {
            return tag == otherTag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            // Unity forbids some engine calls while a script's constructor and field initializers run.
            Host.constructing = true;
            Component component;
            try
            {
                component = (Component)Activator.CreateInstance(type, true);
            }
            finally
            {
                Host.constructing = false;
            }
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour && !isAsset) { Host.behaviours.Add((MonoBehaviour)component); }
            if (activeInHierarchy) { Host.Wake(component); }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found && !component.destroyed) { return found; }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null) { return found; }
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeInHierarchy) { continue; }
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) { return found; }
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) { return found; }
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // This matches the whole name only, unlike Unity, where a name containing '/' is
            // followed as a path down the hierarchy.
            return Host.objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined just finds no match and gives null here, unlike Unity,
            // which throws for a tag missing from its tag list.
            return Host.objects.Find(go => go.tag == tag && go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public bool CompareTag(string otherTag)
        {
            return gameObject.CompareTag(otherTag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) { return; }
                isEnabled = value;
                if (this is MonoBehaviour && gameObject != null && gameObject.activeInHierarchy)
                {
                    Host.Send((MonoBehaviour)this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Host.Routine> routines = new List<Host.Routine>();

        public void Invoke(string methodName, float time)
        {
            Host.timers.Add(new Host.Timer { target = this, method = methodName, due = Time.time + time, repeat = -1 });
        }

        public void CancelInvoke(string methodName)
        {
            Host.timers.RemoveAll(t => t.target == this && t.method == methodName);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.timers.Add(new Host.Timer { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Host.Routine r = new Host.Routine { owner = this, body = routine };
            routines.Add(r);
            Host.Step(r);
            return new Coroutine();
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }
    }

    public sealed class Coroutine
    {
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum Space
    {
        World,
        Self
    }

    /// <summary>
    /// Keeps its local position and rotation; the world position adds the parents' positions.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        /// <summary>
        /// This is a plain field that a parent's rotation never feeds into, unlike Unity, where the
        /// world rotation combines the parents' rotations.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // A parent's rotation and scale are not applied to the offset here, unlike Unity,
            // where a turned or scaled parent moves its children's world positions.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform != null) { parentTransform.children.Remove(this); }
            parentTransform = newParent;
            if (newParent != null) { newParent.children.Add(this); }
            position = world;
        }

        public void SetAsLastSibling()
        {
            if (parentTransform == null) { return; }
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
        }
    }
}
