// Does the Unity player's part for the game's scripts: lays out the scene, runs frames of 1/30 s
// and takes typed commands from standard input, one a line, until the input ends or the game quits.
// Usage: dotnet run --project host [WIDTH HEIGHT]
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const float FrameLength = 1 / 30f;

    public static void Main(string[] args)
    {
        if (args.Length == 2) { Screen.width = int.Parse(args[0]); Screen.height = int.Parse(args[1]); }
        Start();
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Lays the scene out and runs its first frame.</summary>
    public static void Start()
    {
        Engine.loadLevel = Scene.Build;
        Scene.Build();
        Engine.Frame(FrameLength);
    }

    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                for (int i = (int)Math.Round(Number(rest) / FrameLength); i > 0 && !Application.quit; i--) Engine.Frame(FrameLength);
                break;
            case "click": Click(rest); break;
            case "key": Input.key = rest; Engine.Frame(FrameLength); break;
            case "type":
                if (TouchScreenKeyboard.current != null) TouchScreenKeyboard.current.text += rest;
                else Input.inputString = rest;
                Engine.Frame(FrameLength);
                break;
            case "tilt":
                var xy = rest.Split(' ');
                Input.acceleration = new Vector3(Number(xy[0]), Number(xy[1]), 0);
                break;
            case "show": Show(); break;
            case "": break;
            default: Console.WriteLine("commands: wait SECONDS, click LABEL, click X Y, key NAME, type TEXT, tilt X Y, show"); break;
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>Clicks a point, the control that the last frame drew with that text, or the GUITexture of that name,
    /// then runs one more frame so that the screen shows what the click did.</summary>
    static void Click(string target)
    {
        var xy = target.Split(' ');
        Rect? rect = null;
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y)) rect = new Rect(x, y, 0, 0);
        else if (GUI.controls.FirstOrDefault(c => c.text == target) is var control && control.text != null) rect = control.rect;
        else if (GameObject.Find(target)?.GetComponent<GUITexture>() is GUITexture texture)
        {
            var r = texture.GetScreenRect();
            rect = new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height);
        }
        if (rect is Rect at)
        {
            Input.mousePosition = new Vector3(at.x + at.width / 2, Screen.height - (at.y + at.height / 2), 0);
            Input.clicked = true;
            Engine.Frame(FrameLength);
            Engine.Frame(FrameLength);
        }
        else Console.WriteLine("nothing to click: " + target);
    }

    /// <summary>Prints the screen: the last frame's controls, the shown texts and textures, the skybox and the objects with a collider.</summary>
    static void Show()
    {
        Console.WriteLine($"screen {Screen.width}x{Screen.height}, skybox {RenderSettings.skybox?.name}");
        foreach (var c in GUI.controls) Console.WriteLine($"{c.kind} \"{c.text}\" at {Format(c.rect)}");
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            if (o.GetComponent<GUIText>() is GUIText text && text.enabled)
                Console.WriteLine($"text {o.name} \"{text.text.Replace("\n", " ").Trim()}\" size {text.fontSize}");
            if (o.GetComponent<GUITexture>() is GUITexture texture && texture.enabled)
                Console.WriteLine($"texture {o.name} at {Format(texture.GetScreenRect())}" + (o.GetComponent<Animation>()?.played is string clip ? $" played {clip}" : ""));
            if (o.GetComponent<Collider>() != null)
                Console.WriteLine(FormattableString.Invariant($"object {o.name} at ({o.transform.position.x:0.#}, {o.transform.position.y:0.#}, {o.transform.position.z:0.#})"));
        }
    }

    static string Format(Rect r) => FormattableString.Invariant($"({r.x:0.#}, {r.y:0.#}, {r.width:0.#}, {r.height:0.#})");
}
