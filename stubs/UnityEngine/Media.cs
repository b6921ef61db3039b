// Stand-in for the Unity engine: sprites, sound, animators, GUI and GL drawing, saved preferences
// and the Android device. Nothing is drawn or played: sprites are blank placeholders (a name and a
// size), sounds print a line, and labels and quads are kept for the player's show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder: a name and a size in world units.</summary>
    public class Sprite : Object
    {
        public Vector2 size;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        [NonSerialized] internal bool wasVisible;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = sprite == null ? Vector2.zero : sprite.size;
                return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { PlayOneShot(clip); }
        /// <summary>
        /// Stop does nothing in this stub, unlike Unity, where it stops the clip that is playing.
        /// </summary>
        public void Stop() { }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (clip != null) Console.WriteLine("sound: " + clip.name);
        }
    }

    public enum AnimatorRecorderMode { Offline, Playback, Record }

    /// <summary>Keeps its parameters; clips are not played.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;
        public AnimatorRecorderMode recorderMode { get; private set; }

        public void SetBool(string name, bool value) { bools[name] = value; }
        /// <summary>
        /// A trigger here stays set until SetBool clears it, unlike Unity, where the transition
        /// that uses it resets it.
        /// </summary>
        public void SetTrigger(string name) { bools[name] = true; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        public void StartPlayback() { recorderMode = AnimatorRecorderMode.Playback; }
    }

    public class Animation : Behaviour { }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    public static class GUI
    {
        /// <summary>The labels of the last frame's OnGUI.</summary>
        public static readonly List<(Rect rect, string text, Color color)> labels = new List<(Rect, string, Color)>();

        public static void Label(Rect position, string text, GUIStyle style) { labels.Add((position, text, style.normal.textColor)); }
    }

    public class Material : Object
    {
        /// <summary>
        /// Always true here with no check of the pass, while Unity returns false when the pass
        /// cannot be set.
        /// </summary>
        public bool SetPass(int pass)
        {
            GL.material = this;
            return true;
        }
    }

    public static class GL
    {
        public const int QUADS = 7;
        internal static Material material;
        static UnityEngine.Color color;
        static List<Vector3> vertices;

        /// <summary>The quads drawn after the last frame's render, with the material and colour of each.</summary>
        public static readonly List<(Material material, UnityEngine.Color color, Vector3[] vertices)> quads = new List<(Material, UnityEngine.Color, Vector3[])>();

        /// <summary>
        /// The mode is ignored here and End always cuts the vertices into quads of four, unlike
        /// Unity, where the mode picks lines, triangles or quads.
        /// </summary>
        public static void Begin(int mode) { vertices = new List<Vector3>(); }
        public static void Color(UnityEngine.Color c) { color = c; }
        public static void Vertex3(float x, float y, float z) { vertices.Add(new Vector3(x, y, z)); }

        public static void End()
        {
            for (int i = 0; i + 4 <= vertices.Count; i += 4) quads.Add((material, color, vertices.GetRange(i, 4).ToArray()));
        }
    }

    /// <summary>Kept in a file in the user's config folder.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> unsaved = new Dictionary<string, int>();

        static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity-stand-in", "PlayerPrefs.txt"); }
        }

        static Dictionary<string, int> Saved()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, int>();
            return File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return unsaved.TryGetValue(key, out int value) || Saved().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { unsaved[key] = value; }

        public static void Save()
        {
            Dictionary<string, int> all = Saved();
            foreach (KeyValuePair<string, int> pair in unsaved) all[pair.Key] = pair.Value;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, all.Select(p => p.Key + "=" + p.Value));
            unsaved.Clear();
        }

        public static void DeleteAll()
        {
            unsaved.Clear();
            if (File.Exists(FilePath)) File.Delete(FilePath);
        }
    }

    /// <summary>
    /// Stands in for a Java object on the Android device: it keeps the calls made on it, a static
    /// field reads as its qualified name, and startActivity prints the intent it was given.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<string> calls = new List<string>();

        /// <summary>
        /// The constructor arguments are ignored here, while Unity passes them to the Java
        /// constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { Call<AndroidJavaObject>(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "startActivity") Console.WriteLine("intent started: " + string.Join(" ", ((AndroidJavaObject)args[0]).calls));
            return this is T self ? self : default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            string name = className + "." + fieldName;
            return (T)(typeof(T) == typeof(string) ? name : (object)new AndroidJavaObject(name));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
