using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the part of Unity's player on the engine stand-in. It loads a scene and runs
/// frames of 1/60 s as typed commands ask; see the README for the commands.
/// </summary>
public class Player
{
    const float FrameTime = 1 / 60f;

    public static void Main(string[] args)
    {
        var player = new Player(args.Length > 0 ? args[0] : AssemblyCSharp.Global.IntroScene);
        string line;
        while ((line = Console.ReadLine()) != null) player.Command(line);
    }

    public Player(string scene)
    {
        Scenes.Register();
        Engine.Load(scene);
    }

    public void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0] + "/" + words.Length)
        {
            case "wait/2":
                for (int i = (int)Math.Round(Number(words[1]) / FrameTime); i > 0; i--) Frame();
                break;
            case "press/3":
            case "move/3":
                Pointer(Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]))), words[0] == "press" || Input.GetMouseButton(0));
                break;
            case "release/1":
                Pointer(Input.mousePosition, false);
                break;
            case "send/3":
            case "send/4":
                GameObject target = Object(words[1]);
                if (target == null) Console.WriteLine("no object " + words[1]);
                else target.SendMessage(words[2], words.Length < 4 ? null : Argument(words[3]));
                break;
            case "show/1":
                Show();
                break;
            default:
                if (words[0] == "add" && words.Length >= 3) Add(string.Join(" ", words[1..^1]), words[^1]);
                else Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static object Argument(string word)
    {
        if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return word;
    }

    /// <summary>The scene's first object of that name, active or not.</summary>
    public static GameObject Object(string name) { return Engine.sceneObjects.FirstOrDefault(o => o.name == name); }

    static void Frame()
    {
        Engine.Frame(FrameTime);
        Scenes.FireEvents();
    }

    /// <summary>The pointer's left button, held or not, at a point in pixels for one frame.</summary>
    static void Pointer(Vector3 pixels, bool held)
    {
        Engine.Pointer(pixels, held);
        Frame();
    }

    /// <summary>Attaches a script of the game or an engine type; unset sprites, clips and materials get blank placeholders.</summary>
    static void Add(string name, string typeName)
    {
        Type type = typeof(GameStateController).Assembly.GetType(typeName) ?? typeof(Engine).Assembly.GetType("UnityEngine." + typeName);
        if (type == null || !type.IsSubclassOf(typeof(Component)))
        {
            Console.WriteLine("unknown type " + typeName);
            return;
        }
        Component component = (Object(name) ?? new GameObject(name)).AddComponent(type);
        foreach (FieldInfo f in type.GetFields().Where(f => f.GetValue(component) == null))
        {
            if (f.FieldType == typeof(Sprite)) f.SetValue(component, new Sprite { name = f.Name, size = new Vector2(1, 1) });
            if (f.FieldType == typeof(AudioClip)) f.SetValue(component, new AudioClip { name = f.Name });
            if (f.FieldType == typeof(Material)) f.SetValue(component, new Material { name = f.Name });
        }
    }

    /// <summary>
    /// The scene's name; each active object that draws a sprite (name, x, y, sprite); each text
    /// with the characters it draws, left to right; the last frame's GUI labels and GL quads.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        foreach (GameObject go in Engine.sceneObjects.Where(o => o.activeInHierarchy))
        {
            SpriteRenderer r = go.GetComponent<SpriteRenderer>();
            if (go.GetComponent<TextObject>() != null)
                Console.WriteLine("text " + go.name + " " + Drawn(go));
            else if (r != null && r.sprite != null && go.transform.parent?.GetComponent<TextObject>() == null)
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:F2} {2:F2} {3}", go.name, go.transform.position.x, go.transform.position.y, r.sprite.name));
        }
        foreach (var label in GUI.labels)
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "label {0} at {1},{2} {3}", label.text, label.rect.x, label.rect.y, label.color));
        foreach (var quad in GL.quads)
            Console.WriteLine("quad " + quad.material?.name + " " + quad.color + " " + string.Join(" ", quad.vertices));
    }

    /// <summary>The characters a text draws, left to right.</summary>
    public static string Drawn(GameObject text)
    {
        return string.Concat(Enumerable.Range(0, text.transform.childCount).Select(i => text.transform.GetChild(i).gameObject)
            .Where(c => c.activeInHierarchy && c.GetComponent<SpriteRenderer>()?.sprite != null)
            .OrderBy(c => c.transform.position.x).Select(c => c.GetComponent<SpriteRenderer>().sprite.name));
    }
}
