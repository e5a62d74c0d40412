// The host does Unity's part: it makes the first scene's object carrying MainGame and runs the frame
// loop. It is also the device stand-in: it reads commands from standard input (click NAME,
// click NAME X Z, key, keyboard, stick X Y, type NAME TEXT, show, quit), taps world objects on the
// screen, holds the on-screen joystick and prints the active UI tree.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

/// <summary>
/// Two threads run: a background reader only enqueues input lines, while the main thread alone runs
/// frames and executes commands.
/// </summary>
static class Program
{
    static int Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        var commands = new ConcurrentQueue<string>();
        // ReadLine blocks, so it gets its own thread. A null line (end of input) stops the thread,
        // and IsBackground keeps it from holding the process open after Main returns.
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Enqueue(line);
        }) { IsBackground = true };
        reader.Start();

        new GameObject("MainGame").AddComponent<MainGame>();

        const float frame = 1f / 30f;
        var clock = Stopwatch.StartNew();
        double last = 0;
        while (!Application.isQuitting)
        {
            double now = clock.Elapsed.TotalSeconds;
            // last starts at 0, so the first frame's delta is the time since the clock started.
            EngineLoop.Frame((float)(now - last));
            last = now;
            // Commands run after the frame, and all lines queued so far run before the next frame.
            while (commands.TryDequeue(out var cmd))
            {
                // quit returns straight out of Main and drops any commands queued behind it.
                if (!Run(cmd.Trim())) return 0;
            }
            // The sleep fills what is left of a 1/30 s frame measured from now, so command time
            // counts too. If the frame and commands took 10 ms, wait is (33.3 - 10) truncated to
            // 23 ms. Overrunning 33 ms gives a wait of zero or less, and then no sleep.
            int wait = (int)((frame - (clock.Elapsed.TotalSeconds - now)) * 1000);
            if (wait > 0) Thread.Sleep(wait);
        }
        return 0;
    }

    /// <summary>Runs one command; false for quit.</summary>
    static bool Run(string cmd)
    {
        if (cmd.Length == 0) return true;
        // At most three parts are split off, so the third keeps its spaces for type NAME TEXT;
        // click and stick parse the whole line again with their own patterns.
        string[] parts = cmd.Split(' ', 3);
        switch (parts[0])
        {
            case "quit":
                return false;
            case "show":
                var sb = new StringBuilder();
                foreach (var root in EngineLoop.Roots) Show(root.transform, 0, sb);
                Console.Write(sb.ToString());
                Console.WriteLine("--");
                break;
            case "click":
                // The name is matched lazily, so two trailing numbers become X and Z: click Tree
                // 12.5 -3 gives name Tree, X 12.5, Z -3. Without the numbers, the whole rest of
                // the line, spaces included, is the name.
                var m = Regex.Match(cmd, @"^click (.+?)(?: (-?\d+(?:\.\d+)?) (-?\d+(?:\.\d+)?))?$");
                string name = m.Groups[1].Value.Trim();
                var target = m.Success ? FindActive(name) : null;
                // Only an enabled BoxCollider makes the object a world target, and the first
                // enabled one sets the tap point.
                var box = target?.GetComponents<BoxCollider>().FirstOrDefault(c => c.enabled);
                if (target == null) Console.WriteLine("no active object " + name);
                else if (box != null && target.GetComponentInParent<UIRoot>() == null)
                {
                    var t = box.transform;
                    // Without coordinates the tap aims at the box centre. With X Z it aims at that
                    // ground point, at the world height of the box's top, which is centre plus
                    // half its y size, e.g. local y 0.5 plus 0.5 gives 1 before TransformPoint.
                    TapWorld(name, !m.Groups[2].Success ? t.TransformPoint(box.center)
                        : new Vector3(float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), t.TransformPoint(box.center + Vector3.up * box.size.y / 2).y,
                                      float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture)));
                }
                else if (target.GetComponents<Collider>().Any(c => !c.enabled)) Console.WriteLine(target.name + " takes no clicks now");
                else
                {
                    // The finger is taken to press the middle of the screen.
                    UICamera.lastTouchPosition = new Vector2(Screen.width / 2, Screen.height / 2);
                    // Reaching here means the object has no enabled box or sits under a UIRoot,
                    // and none of its colliders are disabled. OnClick is then sent to it directly,
                    // with no hit test.
                    UICamera.Notify(target, "OnClick", null);
                }
                break;
            case "key":
                // Enum.TryParse without ignoreCase is case sensitive, so key Escape works but key
                // escape is reported as no key.
                if (parts.Length > 1 && Enum.TryParse(parts[1], out KeyCode code)) Input.PressKey(code);
                else Console.WriteLine("no key " + (parts.Length > 1 ? parts[1] : ""));
                break;
            case "keyboard":
                // A keyboard already marked done counts as closed. Otherwise the text after
                // "keyboard " (9 characters) is set before done is raised; a bare "keyboard" sets
                // empty text.
                if (TouchScreenKeyboard.Current == null || TouchScreenKeyboard.Current.done) Console.WriteLine("no keyboard open");
                else { TouchScreenKeyboard.Current.text = cmd.Length > 9 ? cmd.Substring(9) : ""; TouchScreenKeyboard.Current.done = true; }
                break;
            case "stick":
                // The finger holds the on-screen joystick at an offset, each axis -1..1; "stick 0 0" lets go.
                var at = Regex.Match(cmd, @"^stick (-?\d+(?:\.\d+)?) (-?\d+(?:\.\d+)?)$");
                var stick = AldaRix.GameEngine.Logic.Global.Joystick;
                if (!at.Success) Console.WriteLine("stick X Y, each -1..1");
                else if (stick == null || !stick.gameObject.activeInHierarchy) Console.WriteLine("no active joystick");
                else stick.position = new Vector2(float.Parse(at.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(at.Groups[2].Value, CultureInfo.InvariantCulture));
                break;
            case "type":
                // type needs both a name and text. parts[2] is everything after the name, spaces
                // kept, and an input found under the object wins over a label.
                var field = parts.Length > 2 ? FindActive(parts[1]) : null;
                var input = field?.GetComponentInChildren<UIInput>();
                var label = field?.GetComponentInChildren<UILabel>();
                if (input != null) input.text = parts[2];
                else if (label != null) label.text = parts[2];
                else Console.WriteLine("no input " + (parts.Length > 1 ? parts[1] : ""));
                break;
            default:
                Console.WriteLine("commands: click NAME, click NAME X Z (a point on the ground), key NAME (Escape), keyboard TEXT, stick X Y, type NAME TEXT, show, quit");
                break;
        }
        return true;
    }

    /// <summary>A world object is tapped on the screen where the main camera sees it; the game's own
    /// per-frame code reads the tap.</summary>
    static void TapWorld(string name, Vector3 point)
    {
        var cam = Camera.main;
        // With no main camera the point stays zero, so the z test below reports it as not in
        // front.
        var s = cam != null ? cam.WorldToScreenPoint(point) : Vector3.zero;
        // z is the depth in front of the camera; a point behind the camera or outside the screen
        // rectangle is not tapped.
        if (s.z <= 0 || s.x < 0 || s.y < 0 || s.x >= Screen.width || s.y >= Screen.height) Console.WriteLine(name + " is not in front of the camera");
        else Input.Tap(s);
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>The active object whose path ends with the given name or path A/B/C.</summary>
    static GameObject FindActive(string path)
    {
        var found = new List<GameObject>();
        foreach (var root in EngineLoop.Roots) Collect(root.transform, found);
        // A name matches only whole trailing segments: OkBtn matches Root/Panel/OkBtn but not
        // Root/Panel/MyOkBtn. The list is in depth-first order from the roots, so the first match
        // wins.
        var match = found.Where(g => PathOf(g.transform) == path || PathOf(g.transform).EndsWith("/" + path)).ToList();
        if (match.Count > 1) Console.WriteLine(match.Count + " objects match " + path + "; took " + PathOf(match[0].transform));
        return match.FirstOrDefault();
    }

    static void Collect(Transform t, List<GameObject> found)
    {
        // An inactive object hides its whole subtree from the search.
        if (!t.gameObject.activeInHierarchy) return;
        found.Add(t.gameObject);
        foreach (Transform c in t) Collect(c, found);
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        var go = t.gameObject;
        if (!go.activeInHierarchy) return;
        sb.Append(' ', depth * 2).Append(go.name);
        foreach (var c in go.GetComponents<Component>())
        {
            switch (c)
            {
                // Password text shows as one asterisk per character.
                case UILabel l when l.enabled: sb.Append(" [label \"").Append(l.password ? new string('*', l.text.Length) : l.text).Append("\"]"); break;
                case UISprite s when s.enabled: sb.Append(" [sprite ").Append(s.spriteName).Append(']'); break;
                // A UIInput is listed even when disabled, and it is masked when its label is a
                // password label.
                case UIInput i: sb.Append(" [input \"").Append(i.label != null && i.label.password ? new string('*', i.text.Length) : i.text).Append("\"]"); break;
                case UICheckbox b: sb.Append(b.isChecked ? " [x]" : " [ ]"); break;
            }
        }
        // World objects (a box outside any UIRoot) also show their x,z position to at most two
        // decimals.
        if (go.GetComponents<BoxCollider>().Length > 0 && go.GetComponentInParent<UIRoot>() == null)
            sb.Append(" at ").Append(t.position.x.ToString("0.##")).Append(',').Append(t.position.z.ToString("0.##"));
        sb.AppendLine();
        // The children of an input are not printed, so its inner label does not appear twice.
        if (go.GetComponents<UIInput>().Length > 0) return;
        foreach (Transform c in t) Show(c, depth + 1, sb);
    }
}
