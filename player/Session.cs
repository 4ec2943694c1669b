// The player's part of the engine: loads scene 0, runs frames and carries out the commands of
// DESIGN.md (wait, tap, type, back, show, quit). The tests drive the game through it too.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Session
{
    /// <summary>
    /// Every timing in the player rests on this rate. A frame is 1/30 s, so "wait 1" runs 30
    /// frames.
    /// </summary>
    public const int FramesPerSecond = 30;

    public Session()
    {
        // Number parsing and formatting, such as float.Parse("0.5") or ToString("N1"), then read
        // and print the same on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.FrameStep = 1f / FramesPerSecond;
        // FrameStep is set before the scene loads, so the first frames already use the fixed step.
        Engine.LoadLevel(0);
    }

    public bool Quit { get { return Engine.QuitRequested; } }

    /// <summary>Carries out one command line; returns what it shows (empty for most).</summary>
    public string Run(string line)
    {
        // The line splits once, at the first run of spaces. "tap Shop Buy 3" gives "tap" and "Shop
        // Buy 3", and each command parses its own rest.
        string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#")) return "";
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait":
                // A bare "wait", or a bad number, makes float.Parse throw a FormatException out of
                // Run.
                Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                return "";
            case "tap":
                return Tap(rest);
            case "type":
                return Type(rest);
            case "back":
                Input.PressBack();
                Engine.Frame();
                return "";
            case "show":
                return Show(rest);
            case "quit":
                // This only sets the flag. Wait stops stepping frames early when it sees it.
                Engine.QuitRequested = true;
                return "";
            default:
                return "unknown command: " + parts[0];
        }
    }

    public void Wait(float seconds)
    {
        // Rounds to the nearest whole frame, never below one. 0.5 s gives 15 frames, and 0.01 s
        // gives Round(0.3) = 0 and so 1 frame.
        int frames = Math.Max(1, (int)Math.Round(seconds * FramesPerSecond));
        for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
    }

    /// <summary>
    /// The named scene object ("Name[k]": the k-th of that name, from 0), or else the object
    /// carrying a component of that type.
    /// </summary>
    public static GameObject Find(string name)
    {
        // An exact name wins first. Otherwise "Fish[2]" gives the third object named Fish, and an
        // index past the end gives null. A name starting with "[", or one with a non-number index,
        // goes on to the component search.
        GameObject go = Engine.Find(name);
        if (go != null) return go;
        int open = name.LastIndexOf('[');
        int k;
        if (open > 0 && name.EndsWith("]") && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out k))
            return Engine.Objects.Where(o => o.name == name.Substring(0, open)).ElementAtOrDefault(k);
        foreach (var obj in Engine.Objects)
            if (obj.GetComponents<Component>().Any(c => c.GetType().Name == name)) return obj;
        return null;
    }

    string Tap(string args)
    {
        // Takes at most three words: the object, the method, and one argument that keeps any
        // spaces in the rest of the line.
        string[] words = args.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "tap what?";
        GameObject go = Find(words[0]);
        if (go == null) return "no object " + words[0];
        if (!go.activeInHierarchy) return words[0] + " is not active";
        // With no method named, the tap acts as a button press. It needs a UIButtonMessage and,
        // where the object has a BoxCollider, that the collider is enabled.
        if (words.Length == 1)
        {
            var collider = go.GetComponent<BoxCollider>();
            if (collider != null && !collider.enabled) return words[0] + " does not take taps now";
            if (go.GetComponent<UIButtonMessage>() == null) return words[0] + " is not a button";
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            string method = words[1];
            int given = words.Length > 2 ? 1 : 0;
            MonoBehaviour owner = null;
            MethodInfo target = null;
            foreach (var c in go.GetComponents<MonoBehaviour>())
            {
                // Keeps the methods of that name that can be called with the given 0 or 1
                // arguments, and takes the one with the fewest parameters. The first component
                // with a match owns the call.
                target = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == method && m.GetParameters().Length >= given && m.GetParameters().Count(p => !p.IsOptional) <= given)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                owner = c;
                if (target != null) break;
            }
            if (target == null) return words[0] + " has no method " + method;
            var ps = target.GetParameters();
            // Every parameter starts at its default, and only the first can be filled from the
            // command.
            object[] values = ps.Select(p => p.DefaultValue).ToArray();
            if (given > 0)
            {
                Type t = ps[0].ParameterType;
                // "3" becomes the int 3 and "true" a bool. A GameObject argument comes from Find
                // and may be null. A word that does not convert throws.
                values[0] = t == typeof(string) ? words[2] : t == typeof(GameObject) ? (object)Find(words[2]) : Convert.ChangeType(words[2], t, CultureInfo.InvariantCulture);
            }
            object r = Engine.Invoke(owner, target, values.Length == 0 ? null : values);
            // A method that returns an IEnumerator runs as a coroutine on its own component, so
            // its later steps go on in the frames that follow.
            if (r is System.Collections.IEnumerator routine) owner.StartCoroutine(routine);
        }
        // One frame after every tap lets its effects show before the next command.
        Engine.Frame();
        return "";
    }

    string Type(string args)
    {
        string[] words = args.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        GameObject go = words.Length > 0 ? Find(words[0]) : null;
        UIInput input = go != null ? go.GetComponent<UIInput>() : null;
        if (input == null) return "no input " + (words.Length > 0 ? words[0] : "");
        // Sets the text directly, without running a frame; "type Name" with no text clears it.
        input.value = words.Length > 1 ? words[1] : "";
        return "";
    }

    /// <summary>Each active object with a label (name and text), then the open popups.</summary>
    public static string Show(string prefix)
    {
        var sb = new StringBuilder();
        foreach (var go in Engine.Objects)
        {
            // "show" with no word gives an empty prefix, so every active labelled object is
            // listed.
            if (!go.activeInHierarchy || !go.name.StartsWith(prefix ?? "")) continue;
            var label = go.GetComponent<UILabel>();
            // Line breaks become " / ", so each label takes one output line.
            if (label != null && label.enabled && label.text.Length > 0) sb.AppendLine(go.name + ": " + label.text.Replace("\n", " / "));
        }
        UIMN ui = GameData.Instance._uiMN;
        if (ui != null)
        {
            foreach (var tp in ui._tweenPos)
                if (tp != null && tp.gameObject.activeInHierarchy) sb.AppendLine("[popup] " + tp.name);
            if (ui._noticePopupState) sb.AppendLine("[notice] " + ui._noticeText.text);
        }
        // If nothing is shown, the result is "".
        return sb.ToString().TrimEnd();
    }
}
