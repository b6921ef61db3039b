// Stand-in for the Unity engine: the frame loop, messages, time, pointer and scene loading. Engine
// holds the host calls that the player and the tests make in Unity's place.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        internal struct Call
        {
            public MonoBehaviour behaviour;
            public string method;
            public float due;
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static bool loading;
        internal static string pendingScene;
        static bool pointerHeld, dragging;
        static Vector3 lastPointer;
        static GameObject pressed;

        /// <summary>The loaded scene's name.</summary>
        public static string scene { get; private set; }

        /// <summary>Every object of the loaded scene, active or not, in the order made.</summary>
        public static IEnumerable<GameObject> sceneObjects { get { return objects; } }

        /// <summary>Registers a scene that Application.LoadLevel can load: build makes its objects.</summary>
        public static void Register(string name, Action build) { scenes[name] = build; }

        /// <summary>Takes an object and its children out of the scene, as a prefab that gets no messages.</summary>
        public static void Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        }

        /// <summary>The scene's objects go; the named scene is built, then its active objects wake.</summary>
        public static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Level '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in objects) go.inScene = false;
            objects.Clear();
            invokes.Clear();
            destroying.Clear();
            Physics2D.touching.Clear();
            scene = name;
            loading = true;
            build();
            loading = false;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
                if (go.activeInHierarchy) Activate(go);
        }

        /// <summary>Puts the pointer at a point in pixels, its left button held or not, for the next frame.</summary>
        public static void Pointer(Vector3 pixels, bool held)
        {
            Input.mousePosition = pixels;
            pointerHeld = held;
        }

        /// <summary>Runs one frame of dt seconds (scaled by Time.timeScale for game time).</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = pointerHeld && !Input.held;
            Input.up = !pointerHeld && Input.held;
            Input.held = pointerHeld;
            if (Time.deltaTime > 0)
            {
                // FixedUpdate runs once per frame with the frame's scaled time here. Unity instead
                // runs FixedUpdate at a fixed step, 0.02 s by default, zero or more times per
                // frame.
                Each("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            PointerMessages();
            Each("Update");
            foreach (Call call in invokes.Where(c => c.due <= Time.time).OrderBy(c => c.due).ToList())
            {
                invokes.Remove(call);
                if (call.behaviour.gameObject.inScene) Run(call.behaviour, call.method, null);
            }
            Camera main = Camera.main;
            foreach (SpriteRenderer r in objects.SelectMany(o => o.GetComponents<SpriteRenderer>()).ToList())
            {
                bool visible = r.gameObject.activeInHierarchy && r.sprite != null && main != null && main.Sees(r.bounds);
                if (r.wasVisible && !visible && r.gameObject.activeInHierarchy) Send(r.gameObject, "OnBecameInvisible", null);
                r.wasVisible = visible;
            }
            GL.quads.Clear();
            foreach (Camera camera in Live().Select(o => o.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToList())
                Send(camera.gameObject, "OnPostRender", null);
            GUI.labels.Clear();
            Each("OnGUI");
            foreach (GameObject go in destroying.ToList()) Remove(go);
            destroying.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        internal static List<GameObject> Live() { return objects.Where(o => o.activeInHierarchy).ToList(); }

        static void PointerMessages()
        {
            Camera main = Camera.main;
            Vector3 point = main == null ? Vector3.zero : main.ScreenToWorldPoint(Input.mousePosition);
            bool moved = Input.mousePosition != lastPointer;
            lastPointer = Input.mousePosition;
            if (Input.down)
            {
                pressed = Hit(point);
                dragging = false;
                if (pressed != null) Send(pressed, "OnMouseDown", null);
            }
            else if (Input.held && moved && pressed != null && pressed.GetComponent<IDragHandler>() != null)
            {
                if (!dragging) foreach (IBeginDragHandler h in pressed.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(new PointerEventData());
                dragging = true;
                foreach (IDragHandler h in pressed.GetComponents<IDragHandler>()) h.OnDrag(new PointerEventData());
            }
            if (Input.up && pressed != null)
            {
                if (pressed.activeInHierarchy)
                {
                    Send(pressed, "OnMouseUp", null);
                    if (Hit(point) == pressed) Send(pressed, "OnMouseUpAsButton", null);
                }
                if (dragging) foreach (IEndDragHandler h in pressed.GetComponents<IEndDragHandler>()) h.OnEndDrag(new PointerEventData());
                pressed = null;
                dragging = false;
            }
        }

        /// <summary>The nearest object (lowest z) whose enabled collider holds the point.</summary>
        static GameObject Hit(Vector3 point)
        {
            return Live().Where(o => o.GetComponents<Collider2D>().Any(c => c.enabled && c.OverlapPoint(point)))
                .OrderBy(o => o.transform.position.z).FirstOrDefault();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Live().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
            {
                if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    Run(b, "Start", null);
                }
                Run(b, message, null);
            }
        }

        /// <summary>Awake (once) then OnEnable for an object that has become active, then its active children.</summary>
        internal static void Activate(GameObject go)
        {
            List<Transform> children = go.transform.children.ToList();
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                if (go.activeInHierarchy) Enable(b);
            foreach (Transform child in children)
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Run(b, "Awake", null);
            }
            if (b.enabled) Run(b, "OnEnable", null);
        }

        /// <summary>Calls the method of that name on each script of the object; true if one has it.</summary>
        internal static bool Send(GameObject go, string name, object arg)
        {
            bool found = false;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                found |= Run(b, name, arg);
            return found;
        }

        static bool Run(MonoBehaviour b, string name, object arg)
        {
            MethodInfo m = Method(b.GetType(), name, arg == null ? 0 : 1) ?? Method(b.GetType(), name, 0);
            if (m == null) return false;
            object[] args = m.GetParameters().Select(p => p.ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, p.ParameterType)).ToArray();
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
            return true;
        }

        static MethodInfo Method(Type type, string name, int count)
        {
            if (methods.TryGetValue((type, name, count), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
            return methods[(type, name, count)] = found;
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent to a removed object's scripts, unlike Unity, which
        /// calls both when an object is destroyed.
        /// </summary>
        static void Remove(GameObject go)
        {
            if (!go.inScene) return;
            go.inScene = false;
            objects.Remove(go);
            invokes.RemoveAll(c => c.behaviour.gameObject == go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            go.transform.parentTransform = null;
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
        }

        /// <summary>
        /// A new copy of each component (so field initializers run) with the public fields of the
        /// game's scripts and every field of the engine's copied, and references into the copied
        /// tree pointed at the copies.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = Copy(original, map);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component))
                for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || t.Assembly == typeof(Engine).Assembly))
                            f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
            loading = wasLoading;
            copy.name = original.name + "(Clone)";
            if (position != null) copy.transform.position = position.Value;
            if (rotation != null) copy.transform.rotation = rotation.Value;
            if (!loading && copy.activeInHierarchy) Activate(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
                map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in original.transform.children)
            {
                Transform t = Copy(child.gameObject, map).transform;
                t.parentTransform = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Map(copy[i], map);
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        internal static bool held, down, up;

        /// <summary>In pixels.</summary>
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only the left button is ever held in this stub, unlike Unity, which also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 480 by 800 pixels, unlike Unity, which reports the real window or
        /// display size.
        /// </summary>
        public static int width { get { return 480; } }
        public static int height { get { return 800; } }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }

        /// <summary>
        /// The URL is only printed, unlike Unity, which opens it with the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        /// <summary>
        /// This is an empty body, so nothing is drawn, unlike Unity, which draws the line in the
        /// Scene view for the given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public class HideInInspector : Attribute { }
}
