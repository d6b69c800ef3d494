// The start: loads the game's first scene in the engine stand-in, runs its frames and plays it from
// typed lines on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every command step advances the game by this many seconds, so one simulated second is 50
    /// frames.
    /// </summary>
    public const float FrameTime = 0.02f;
    /// <summary>
    /// Keys held down since the last "key" command; it starts empty, so the first such command only
    /// presses keys.
    /// </summary>
    static KeyCode[] heldKeys = new KeyCode[0];

    public static void Main()
    {
        // Builders must be registered before the first load so that "StageInGame" has one.
        Scenes.Register();
        Application.LoadLevel("StageInGame");
        StandIn.RunFrame(FrameTime);
        Console.WriteLine("Commands: tap [n] | press <object> <method> [number] | gui <label> | key [KeyCode...] | wait <seconds> | load <scene> | look [object]");
        string line;
        // Reading stops at end of input, when ReadLine returns null, and the save follows the
        // loop.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // A throw from any command, such as "tap x" failing in int.Parse, is reported
                // below and the loop goes on with the next line.
                if (!Run(line)) Console.WriteLine("Cannot read: " + line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot run: " + line + " (" + e.Message + ")");
            }
        }
        // The engine writes the saved game out when the program quits.
        PlayerPrefs.Save();
    }

    public static void Frames(float seconds)
    {
        // The 0.0001 margin absorbs float drift: for "wait 0.1" five steps bring t near 0.1, which
        // is not below 0.0999, so exactly five frames run; zero or negative seconds run none.
        for (float t = 0; t < seconds - 0.0001f; t += FrameTime) StandIn.RunFrame(FrameTime);
    }

    /// <summary>
    /// Returns false only for an unknown verb or a verb short of its words; an empty line counts as
    /// read.
    /// </summary>
    public static bool Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "tap":
                // With no count one tap is made; each tap gets its own frame, so "tap 3" runs
                // three frames, and a count of 0 or less taps nothing.
                for (int i = w.Length > 1 ? int.Parse(w[1]) : 1; i > 0; i--)
                {
                    StandIn.Touch();
                    StandIn.RunFrame(FrameTime);
                }
                return true;
            case "press":
                if (w.Length < 3) return false;
                GameObject go = Find(w[1]);
                // The key drops only the verb, so "press MenuPlayer OnUpgradeSkill 3" looks up
                // "MenuPlayer OnUpgradeSkill 3" in Scenes.Buttons; presses not listed there are
                // never refused.
                string press = string.Join(" ", w.Skip(1));
                // Find has already reported a missing object, so the line still counts as read.
                if (go == null) return true;
                if (Scenes.Buttons.TryGetValue(press, out GameObject button) && !button.activeInHierarchy)
                {
                    Console.WriteLine("The button of " + press + " is hidden");
                    return true;
                }
                go.SendMessage(w[2], w.Length > 3 ? (object)int.Parse(w[3]) : null);
                StandIn.RunFrame(FrameTime);
                return true;
            case "gui":
                if (w.Length < 2) return false;
                StandIn.PressGui(string.Join(" ", w.Skip(1)));
                StandIn.RunFrame(FrameTime);
                return true;
            case "key":
                // All names are parsed before any release, so an unknown KeyCode throws with the
                // held keys unchanged; "key" alone releases every held key.
                KeyCode[] keys = w.Skip(1).Select(k => Enum.Parse<KeyCode>(k)).ToArray();
                foreach (KeyCode key in heldKeys.Except(keys)) StandIn.ReleaseKey(key);
                // heldKeys is replaced before the loop, and keys that are still listed are held
                // again.
                foreach (KeyCode key in heldKeys = keys) StandIn.HoldKey(key);
                StandIn.RunFrame(FrameTime);
                return true;
            case "wait":
                if (w.Length < 2) return false;
                // The invariant culture reads "0.5" the same on any machine.
                Frames(float.Parse(w[1], CultureInfo.InvariantCulture));
                return true;
            case "load":
                if (w.Length < 2) return false;
                Application.LoadLevel(w[1]);
                StandIn.RunFrame(FrameTime);
                return true;
            case "look":
                if (w.Length > 1)
                {
                    Look(w[1]);
                    return true;
                }
                // A Text is listed only when enabled, not empty and not scaled to zero in the
                // world; a GUIText is listed when enabled, with a bold mark.
                foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
                    if (t.enabled && t.text != "" && !t.transform.lossyScale.Equals(Vector3.zero)) Console.WriteLine(t.name + ": " + t.text);
                foreach (GUIText t in UnityEngine.Object.FindObjectsOfType<GUIText>())
                    if (t.enabled) Console.WriteLine(t.name + ": " + t.text + (t.fontStyle == FontStyle.Bold ? " (bold)" : ""));
                foreach (string s in StandIn.Drawn) Console.WriteLine("GUI: " + s);
                return true;
        }
        return false;
    }

    static GameObject Find(string name)
    {
        // With duplicate names, the first object found wins.
        GameObject go = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
        if (go == null) Console.WriteLine("No active object " + name);
        return go;
    }

    /// <summary>Prints where an object stands, its active children and what its animator,
    /// animation and GUI texture hold.</summary>
    static void Look(string name)
    {
        GameObject go = Find(name);
        if (go == null) return;
        Transform tr = go.transform;
        Console.WriteLine(name + ": position " + tr.position + ", facing " + tr.forward + ", scale " + tr.lossyScale);
        // Only direct children, those whose parent is this transform, are named.
        var children = UnityEngine.Object.FindObjectsOfType<Transform>().Where(c => c.parent == tr).Select(c => c.name);
        if (children.Any()) Console.WriteLine("Children: " + string.Join(", ", children));
        Animator animator = go.GetComponent<Animator>();
        if (animator) Console.WriteLine("Animator: " + animator.Describe());
        Animation animation = go.GetComponent<Animation>();
        if (animation) Console.WriteLine("Animation: " + (animation.Playing ?? "none"));
        GUITexture texture = go.GetComponent<GUITexture>();
        if (texture) Console.WriteLine("GUITexture: " + (texture.texture ? texture.texture.name : "none"));
    }
}
