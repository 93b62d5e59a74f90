/*
 * Turns one text command at a time into simulated input, frames and queries against the loaded
 * scene, and answers each with a line of text. Start must run first: it resets the engine, empties
 * the button table, registers the scene builders and loads one scene, whose builder refills the
 * table through Button. Run splits a line into a command word and the rest, then hands it to input
 * calls or to Face, Click, Show and Texts. Argument, format and index errors come back as an
 * "error:" answer rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity plays: it loads a scene, turns typed commands into input and frames,
/// clicks the buttons the scenes hold and reads the state back.
/// </summary>
public static class Host
{
    /// <summary>
    /// Buttons by name. A second registration under the same name replaces the first. The object is
    /// kept so Click can refuse while it is inactive or destroyed.
    /// </summary>
    static readonly Dictionary<string, (GameObject go, Action click)> buttons = new Dictionary<string, (GameObject, Action)>();

    /// <summary>A fresh start of the program in that scene.</summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        // The table is cleared before Load, so buttons from the previous scene can't be clicked in
        // the new one. Only builders that run after this point refill it.
        buttons.Clear();
        Scenes.Register();
        Engine.Load(scene);
    }

    /// <summary>A UI button of the scene: it can be clicked while its object is on screen.</summary>
    public static void Button(string name, GameObject go, Action click) => buttons[name] = (go, click);

    /// <summary>Runs one command and returns its answer.</summary>
    public static string Run(string line)
    {
        // A count of 2 keeps everything after the first word together, so "mouse 3 -2" gives
        // "mouse" and "3 -2". The rest can keep leading spaces, hence the Trim below. A blank line
        // gives no words and an empty answer, which Program does not print.
        string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        string arg = w.Length > 1 ? w[1].Trim() : "";
        try
        {
            switch (w[0])
            {
                // Only press, mouse, scroll and button advance a frame themselves. Hold and
                // release change input without a frame, so they go together with a wait.
                case "press": Input.Press(Key(arg)); Engine.Frame(); return "pressed " + arg;
                case "hold": Input.Hold(Key(arg)); return "holding " + arg;
                case "release": Input.Release(Key(arg)); return "released " + arg;
                case "mouse":
                    // This needs two numbers. With only one, d[1] throws IndexOutOfRangeException
                    // and the line answers as an error. Words after the second are ignored.
                    string[] d = arg.Split(' ');
                    Input.SetAxis("Mouse X", Number(d[0]));
                    Input.SetAxis("Mouse Y", Number(d[1]));
                    Engine.Frame();
                    return "mouse " + arg;
                case "scroll": Input.SetAxis("Mouse ScrollWheel", Number(arg)); Engine.Frame(); return "scrolled " + arg;
                case "wait": Engine.Run(Number(arg)); return "waited " + arg;
                case "face": return Face(arg);
                case "button": return Click(arg);
                // The cast truncates, so "quality 2.7" sets level 2.
                case "quality": QualitySettings.SetQualityLevel((int)Number(arg)); return "quality " + arg;
                case "pref":
                    string[] p = arg.Split(' ');
                    PlayerPrefs.SetFloat(p[0], Number(p[1]));
                    return "pref " + arg;
                case "show": return Show(arg);
                case "texts": return Texts();
                default: return "error: unknown command " + w[0];
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            return "error: " + line.Trim() + ": " + e.Message;
        }
    }

    static KeyCode Key(string name) => Input.KeyByName(name);
    /// <summary>
    /// Invariant culture makes "0.5" parse the same on every locale, while "0,5" fails with
    /// FormatException.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Named(string name) => Engine.Named(name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>Turns the player and its camera so the camera looks at the object, as the user aims.</summary>
    static string Face(string name)
    {
        GameObject target = Named(name);
        Camera cam = Camera.main;
        if (cam == null || cam.transform.parent == null) return "error: no player camera in this scene";
        Transform player = cam.transform.parent;
        BoxCollider col = target.GetComponent<BoxCollider>();
        Vector3 aim = col != null ? target.transform.TransformPoint(col.center) : target.transform.position;
        Vector3 d = aim - cam.transform.position;
        // Yaw comes from the horizontal offset: d = (1, 0, 1) gives 45. Pitch is negated because a
        // positive X angle tilts the camera down, so d = (0, 1, 1) gives -45, looking up. The body
        // takes only yaw and the camera only pitch.
        float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
        float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
        player.rotation = Quaternion.Euler(0, yaw, 0);
        cam.transform.localRotation = Quaternion.Euler(pitch, 0, 0);
        return "facing " + name + " at " + d.magnitude.ToString("F2", CultureInfo.InvariantCulture);
    }

    static string Click(string name)
    {
        // Unknown names, destroyed objects (Unity's null comparison) and objects inactive in the
        // hierarchy all give the same error.
        if (!buttons.TryGetValue(name, out var b) || b.go == null || !b.go.activeInHierarchy) return "error: no button " + name + " on screen";
        b.click();
        Engine.Frame();
        return "clicked " + name;
    }

    static string Show(string name)
    {
        GameObject go = Named(name);
        var s = new StringBuilder(go.name + ": active " + go.activeInHierarchy + ", position " + go.transform.position + ", rotation " + go.transform.eulerAngles);
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            s.Append("\n  " + c.GetType().Name + ":");
            if (c is Behaviour be) s.Append(" enabled=" + be.enabled);
            // Walks from the concrete type up through its bases and stops at the engine base
            // classes. DeclaredOnly lists each field once, at the level that declares it.
            for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    s.Append(" " + f.Name + "=" + Value(f.GetValue(c)));
        }
        return s.ToString();
    }

    static string Value(object v)
    {
        if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
        // Unity objects print their name, or "null" once destroyed. Floats keep up to three
        // decimals, so 1.23456 gives "1.235". Arrays and lists print each element through this
        // method.
        if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
        if (v is string str) return "\"" + str + "\"";
        if (v is System.Collections.IList list)
        {
            var parts = new List<string>();
            foreach (object e in list) parts.Add(Value(e));
            return "[" + string.Join(", ", parts) + "]";
        }
        return v?.ToString() ?? "null";
    }

    static string Texts()
    {
        var s = new StringBuilder();
        // Only enabled Text components with visible text are listed, each on one line with its
        // newlines flattened.
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
            if (t.enabled && !string.IsNullOrWhiteSpace(t.text)) s.Append(t.name + ": " + t.text.Replace("\n", " ").Trim() + "\n");
        foreach (NeoFader f in UnityEngine.Object.FindObjectsOfType<NeoFader>())
            s.Append("fade alpha: " + f.image.color.a.ToString("0.##", CultureInfo.InvariantCulture));
        return s.ToString().TrimEnd();
    }
}
