// Play: the host's part that Unity played. It builds the scenes and prefabs (Scenes.cs), runs the
// engine stand-in's frame loop and takes typed input: wait S, press X Y, move X Y, release,
// key NAME and show, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Play
{
    public static void Main(string[] args)
    {
        // Formatting and parsing then no longer follow the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // A --touch anywhere makes the platform Android, so input arrives as touches. The first
        // other argument is the scene number, and with none FirstOrDefault gives 0. A word that is
        // not an integer makes int.Parse throw.
        Start(args.Contains("--touch"), args.Where(a => a != "--touch").Select(int.Parse).FirstOrDefault());
        Run(Console.In);
    }

    public static void Start(bool touch, int scene)
    {
        Engine.Reset();
        Application.platform = touch ? RuntimePlatform.Android : RuntimePlatform.WindowsWebPlayer;
        Scenes.RegisterAssets();
        Engine.SceneBuilder = Scenes.Build;
        Engine.Load(scene);
    }

    public static void Run(TextReader input)
    {
        string line;
        // Stops at the end of input, or once the game has quit, even with lines left.
        while (!Engine.Quit && (line = input.ReadLine()) != null)
            Do(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
    }

    static void Do(string[] w)
    {
        float a = 0f, b = 0f;
        KeyCode key;
        // press and move need exactly two numbers after the word.
        bool point = w.Length == 3 && Number(w[1], out a) && Number(w[2], out b);
        string command = w.Length > 0 ? w[0] : "";
        if (command == "wait" && w.Length == 2 && Number(w[1], out a))
        {
            // Runs round(S / 0.02) frames, so wait 1 gives 50 and wait 0.1 gives 5. A negative S
            // runs none.
            for (int i = 0; i < Math.Round(a / Engine.Frame) && !Engine.Quit; i++) Engine.Step();
            return;
        }
        if (command == "show") Show();
        else if (command == "press" && point) Engine.Press(a, b);
        else if (command == "move" && point) Engine.Move(a, b);
        else if (command == "release") Engine.Release();
        else if (command == "key" && w.Length == 2 && Enum.TryParse(w[1], out key)) Engine.Key(key);
        else
        {
            // Any other or malformed line, an unknown key name included, prints this and runs no
            // frame.
            Console.WriteLine("commands: wait S | press X Y | move X Y | release | key Escape | show (X Y in screen pixels, 800 x 480)");
            return;
        }
        // Every other accepted command runs one frame. In it, Pointer compares the press, move or
        // release with the previous frame, and a key stays down for that frame only.
        if (command != "show") Engine.Step();
    }

    static bool Number(string s, out float f)
    {
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
    }

    static void Show()
    {
        Console.WriteLine("level {0}, time {1:0.00}, timeScale {2}, sound paused {3}", Application.loadedLevel, Time.time, Time.timeScale, AudioListener.pause);
        Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
        foreach (GameObject g in Engine.Roots) Show(g.transform, "  ");
    }

    static void Show(Transform t, string indent)
    {
        GameObject g = t.gameObject;
        // An inactive object is left out together with all its children.
        if (!g.activeSelf) return;
        string s = indent + g.name + (g.tag == "Untagged" ? "" : " [" + g.tag + "]") + " at " + (Vector2)t.position;
        if (g.rigidbody2D) s += " v " + g.rigidbody2D.velocity;
        // Rotation and scale are printed only where they differ from none and from 1.
        if (t.eulerAngles.z != 0f || t.eulerAngles.y != 0f) s += " rot " + t.eulerAngles;
        if (t.localScale.x != 1f || t.localScale.y != 1f) s += " scale " + (Vector2)t.localScale;
        SpriteRenderer r = g.GetComponent<SpriteRenderer>();
        if (r && r.sprite) s += " sprite " + r.sprite.name;
        GUITexture x = g.guiTexture;
        if (x) s += string.Format(" texture {0} on ({1} {2} {3} {4})", x.texture ? x.texture.name : "-", x.pixelInset.x, x.pixelInset.y, x.pixelInset.width, x.pixelInset.height);
        GUIText text = g.GetComponent<GUIText>();
        if (text) s += " text \"" + text.text + "\"";
        Animator animator = g.GetComponent<Animator>();
        if (animator) s += string.Concat(animator.values.Select(p => " " + p.Key + "=" + p.Value));
        Console.WriteLine(s);
        foreach (Transform c in t.children) Show(c, indent + "  ");
    }
}
