// The start: plays the engine's part for the game. It loads the scene, runs its frames and takes the
// player's input as typed lines (README.md lists them); the game's log is printed as it comes.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
    const string Commands = "commands: tap NAME, gui TEXT, key KEYCODE, swipe X1 Y1 X2 Y2, wait SECONDS, pause, config ORIENTATION, show, quit";
    static bool paused;

    // Arguments name the debug scripts to add to the scene.
    public static void Main(string[] args)
    {
        // Here preferences are read from and saved to playerprefs.txt; Start's default of null
        // keeps them in memory only.
        Start(args, "playerprefs.txt");
        string line;
        // Ends when the game calls Application.Quit or input runs out, and then runs quit below; a
        // typed quit has already sent OnApplicationQuit and returns at once.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            try { if (!Do(line)) return; }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { Console.WriteLine(Commands); }
        }
        Do("quit");
    }

    public static void Start(string[] debugScripts, string prefsFile = null)
    {
        // Reset comes first because it sets PlayerPrefs.File to null, so the file named next is
        // read after it and not cleared by it.
        Engine.Reset();
        PlayerPrefs.File = prefsFile;
        Application.dataPath = FindSrc();
        // Application.LoadLevel destroys every root not kept and then calls this; the level index
        // is ignored and the same scene, with the same debug scripts, is built again.
        Application.sceneLoader = level => Scene.Load(debugScripts);
        Scene.Load(debugScripts);
        // 0.1 s is five 0.02 s frames, so every active script has had Start and its first Updates
        // before the first command is read.
        Wait(0.1f);
    }

    // Runs one typed command; false when the player quits.
    public static bool Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var rest = string.Join(" ", words.Skip(1));
        switch (words.FirstOrDefault())
        {
            case null: return true;
            case "tap": Tap(rest); break;
            case "gui": GUI.Click(rest); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(rest)); break;
            case "swipe":
                // Takes every number after swipe and uses the first four. Swipe and wait run their
                // own frames, so they return without the extra frame below.
                var n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                Swipe(new Vector3(n[0], n[1], 0), new Vector3(n[2], n[3], 0));
                return true;
            case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return true;
            case "pause":
                paused = !paused;
                Engine.SendToAll("OnApplicationPause", paused);
                break;
            case "config": GameObject.Find("EasySDK").SendMessage("SSWSdkConfig", rest); break;
            case "show":
                foreach (var root in Engine.Roots) Show(root.transform, "");
                return true;
            case "quit":
                Engine.SendToAll("OnApplicationQuit");
                return false;
            default: Console.WriteLine(Commands); return true;
        }
        // Tap, gui, key, pause and config end here with one frame, the one in which the game sees
        // that input; Frame then clears keys, mouse state and the GUI click.
        Engine.Frame();
        return true;
    }

    static void Tap(string name)
    {
        var item = GameObject.Find(name)?.GetComponent<tk2dUIItem>();
        // Find sees only active objects, so a button under a hidden panel counts as missing; a
        // zero raycast mask on the main camera's tk2dUICamera is taken as taps off, and nothing is
        // clicked.
        if (!item) Console.WriteLine("no button " + name + " on the screen");
        else if (Camera.main.GetComponent<tk2dUICamera>().RaycastLayerMask == 0) Console.WriteLine("taps are off");
        else item.Click();
    }

    // Mouse down at the start, a drag over ten frames, mouse up at the end.
    static void Swipe(Vector3 from, Vector3 to)
    {
        // Eleven positions at 0, 0.1 ... 1 of the way, one frame each: from (0,4) to (2,4), i = 5
        // is at (1,4). Only the first presses; null leaves the button as it is.
        for (int i = 0; i <= 10; i++)
        {
            Input.MoveMouse(Camera.main.WorldToScreenPoint(from + (to - from) * (i / 10f)), i == 0 ? true : null);
            Engine.Frame();
        }
        Input.MoveMouse(Camera.main.WorldToScreenPoint(to), false);
        Engine.Frame();
    }

    static void Wait(float seconds)
    {
        // Frames are counted as seconds over the fixed 0.02 s step, so wait 1 runs 50; the loop
        // stops early once the game asks to quit.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Application.quitRequested; i++) Engine.Frame();
    }

    static void Show(Transform transform, string indent)
    {
        var go = transform.gameObject;
        if (!go.activeSelf) return;
        var line = indent + go.name + " " + transform.position;
        if (transform.eulerAngles != Vector3.zero) line += " rotation " + transform.eulerAngles;
        if (transform.localScale != Vector3.one) line += " scale " + transform.localScale;
        if (go.renderer && !go.renderer.enabled) line += " hidden";
        else
        {
            var text = go.GetComponent<tk2dTextMesh>();
            var sprite = go.GetComponent<tk2dSprite>();
            var clipped = go.GetComponent<tk2dClippedSprite>();
            var spriteRenderer = go.GetComponent<SpriteRenderer>();
            var animator = go.GetComponent<tk2dSpriteAnimator>();
            if (text) line += " text \"" + text.text + "\"";
            if (sprite) line += " sprite " + sprite.spriteName;
            if (clipped) line += " clip rect " + clipped.ClipRect;
            if (spriteRenderer) line += " sprite " + spriteRenderer.sprite?.name;
            if (animator) line += " clip " + animator.CurrentClip;
        }
        Console.WriteLine(line);
        foreach (Transform child in transform) Show(child, indent + "  ");
    }

    // The editor's Assets folder: src/, found from where the host runs.
    static string FindSrc()
    {
        // Climbs from the host binary's folder to the first ancestor holding src/Plugins; with
        // none, the relative path src is used, taken from the working directory.
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (Directory.Exists(Path.Combine(dir.FullName, "src", "Plugins"))) return Path.Combine(dir.FullName, "src");
        return "src";
    }
}
