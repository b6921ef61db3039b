// Stand-in for the Unity engine: objects, components and transforms, built the way the game's
// scripts use them. Engine.cs runs their messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Takes effect at the end of the frame, children with it.</summary>
        public static void Destroy(Object obj)
        {
            // Anything but a GameObject is ignored here, whereas Unity's Destroy on a component
            // removes just that component.
            if (obj is GameObject go) Engine.destroying.Add(go);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only GameObjects clone here; a component passed in fails the cast, while Unity
            // clones its object and returns the copy's component.
            return (T)(Object)Engine.Clone((GameObject)(Object)original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal bool inScene = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return inScene && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Turning an object off calls nothing, unlike Unity, which sends OnDisable to its
            // enabled behaviours.
            if (value && !Engine.loading && activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && !Engine.loading && activeInHierarchy) Engine.Enable(behaviour);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>Itself first, then its children depth first; active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!active) return default(T);
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy || !Engine.Send(this, methodName, value))
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity also takes a path with slashes through the
            // hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends neither OnEnable nor OnDisable, as Unity would.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        /// <summary>Calls the parameterless method of that name after time seconds of game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Call { behaviour = this, method = methodName, due = Time.time + time });
        }
    }

    /// <summary>Position, rotation and scale are kept local and composed through the parents.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Multiply(parent.lossyScale, localScale, false); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Multiply(parent.lossyScale, localPosition, false); }
            set
            {
                localPosition = parent == null ? value
                    : Multiply(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale, true);
            }
        }

        /// <summary>Keeps the world position, rotation and scale.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position, scale = lossyScale;
            Quaternion worldRotation = rotation;
            if (parent != null) parent.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
            localScale = newParent == null ? scale : Multiply(scale, newParent.lossyScale, true);
        }

        /// <summary>Moves along the object's own rotation, not scaled.</summary>
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        static Vector3 Multiply(Vector3 a, Vector3 b, bool divide)
        {
            return divide ? new Vector3(Divide(a.x, b.x), Divide(a.y, b.y), Divide(a.z, b.z)) : new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            // Takes the first tagged object with a Camera even if that camera is disabled; Unity's
            // main is the first enabled camera tagged MainCamera.
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Half the view's width and height in world units.</summary>
        Vector2 half { get { return new Vector2(orthographicSize * aspect, orthographicSize); } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * half.x, c.y + (p.y / Screen.height * 2 - 1) * half.y, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / half.x + 1) / 2 * Screen.width, ((p.y - c.y) / half.y + 1) / 2 * Screen.height, p.z - c.z);
        }

        internal bool Sees(Bounds b)
        {
            Vector3 c = transform.position;
            return Math.Abs(b.center.x - c.x) < half.x + b.size.x / 2 && Math.Abs(b.center.y - c.y) < half.y + b.size.y / 2;
        }
    }
}
