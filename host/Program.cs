// The start program. It boots the engine stand-in with the scenes of Scenes.cs, starts at MenuScene,
// and reads a player's commands from standard input, one a line (see the README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Program
{
    /// <summary>
    /// Any "--prefs" argument followed by another argument picks that argument as the prefs file;
    /// otherwise "player.prefs" is used. For example, { "--prefs", "a.prefs" } gives 0 and 1 &lt;
    /// 2, so "a.prefs". A trailing "--prefs" with nothing after it falls back to the default.
    /// </summary>
    public static int Main(string[] args)
    {
        int prefs = Array.IndexOf(args, "--prefs");
        Boot(prefs >= 0 && prefs + 1 < args.Length ? args[prefs + 1] : "player.prefs");
        string line;
        // The loop ends at end of input or on the quit command, and Engine.Quit runs in both
        // cases.
        while ((line = Console.ReadLine()) != null && Command(line)) { }
        Engine.Quit();
        return 0;
    }

    /// <summary>A prefs file that does not exist yet is a first start; null keeps the prefs in memory.</summary>
    public static void Boot(string prefsFile)
    {
        // With the invariant culture, float.Parse in wait and slide reads "0.5" with a dot, and
        // printed vectors use dots, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.Open(prefsFile);
        // Register must come before Load, because Register is what puts MenuScene into
        // Engine.Scenes.
        Scenes.Register();
        Engine.Load("MenuScene");
    }

    /// <summary>Runs one command; false when it is quit. Each input is handled within one frame.</summary>
    public static bool Command(string line)
    {
        // Splitting at the first space gives at most two parts. For example, "slide Canvas/sld
        // 0.5" gives the verb "slide" and the rest "Canvas/sld 0.5".
        var words = line.Trim().Split(' ', 2);
        string verb = words[0], rest = words.Length > 1 ? words[1].Trim() : "";
        switch (verb)
        {
            // Blank lines and lines whose first word is exactly "#" are skipped without running a
            // frame. "#note" is not skipped, because its first word is not "#"; it goes to the
            // default case.
            case "":
            case "#":
                return true;
            case "quit":
                return false;
            // A missing or non-numeric argument makes float.Parse throw out of Command. Wait, show
            // and unknown commands return before the single Engine.Frame at the end.
            case "wait":
                Engine.Run(float.Parse(rest));
                return true;
            case "show":
                Show(rest);
                return true;
            // The cases that break out of the switch always run one frame, even when they only
            // printed an error.
            case "click":
                Click(rest);
                break;
            case "down":
            case "up":
                var trigger = Find(rest)?.GetComponent<EventTrigger>();
                // Find or GetComponent giving null lands here. "down" invokes the PointerDown
                // entries and "up" invokes the PointerUp entries, each with a fresh BaseEventData.
                // Exceptions from these entries are not caught, unlike in Click.
                if (trigger == null) Engine.Print("no event trigger at " + rest);
                else if (!trigger.gameObject.activeInHierarchy) Engine.Print(rest + " is not active");
                else
                    foreach (var entry in trigger.triggers.Where(e => e.eventID == (verb == "down" ? EventTriggerType.PointerDown : EventTriggerType.PointerUp)))
                        entry.callback.Invoke(new BaseEventData());
                break;
            case "slide":
                // The value is taken after the last space, so the path itself may contain spaces.
                // "Canvas/Settings Screen/sld_Music 0.5" cuts before "0.5". With no space, cut is
                // -1 and the slider counts as not found.
                int cut = rest.LastIndexOf(' ');
                var slider = cut < 0 ? null : Find(rest.Substring(0, cut))?.GetComponent<Slider>();
                if (slider == null) Engine.Print("no slider at " + rest);
                else slider.value = float.Parse(rest.Substring(cut + 1));
                break;
            // Only "space down" and "space up" are accepted. Any other key argument falls to the
            // default case.
            case "key" when rest == "space down":
                Input.held.Add(KeyCode.Space);
                break;
            case "key" when rest == "space up":
                Input.held.Remove(KeyCode.Space);
                break;
            default:
                Engine.Print("unknown command: " + line);
                return true;
        }
        Engine.Frame();
        return true;
    }

    /// <summary>The object at a path from a root of the scene, active or not.</summary>
    public static GameObject Find(string path)
    {
        // Several roots can share a name. The first one under which the rest of the path resolves
        // wins. A single-segment path such as "Canvas" returns the root itself.
        string first = path.Split('/')[0];
        return Engine.Roots(first).Select(r => first == path ? r.transform : r.transform.Find(path.Substring(first.Length + 1)))
            .FirstOrDefault(t => t != null)?.gameObject;
    }

    static void Click(string path)
    {
        var go = Find(path);
        var button = go?.GetComponent<Button>();
        if (button == null) Engine.Print("no button at " + path);
        else if (!go.activeInHierarchy) Engine.Print(path + " is not active");
        else if (!button.interactable) Engine.Print(path + " is not interactable");
        else
        {
            // A handler's exception is logged with the clicked path instead of ending the command
            // loop.
            try { button.onClick.Invoke(); }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " (click " + path + ")"); }
        }
    }

    static void Show(string path)
    {
        var go = Find(path);
        if (go == null) Engine.Print("no object at " + path);
        else Show(go, "");
    }

    static void Show(GameObject go, string indent)
    {
        // Describe gives null for component types it does not list, and the Where drops those.
        var parts = go.GetComponents<Component>().Select(Describe).Where(d => d != null).ToList();
        if (Engine.Labels.TryGetValue(go, out var label)) parts.Add("GUI label \"" + label + "\"");
        Engine.Print(indent + go.name + (go.activeInHierarchy ? "" : " (inactive)") + " at " + go.transform.position
            + (parts.Count > 0 ? ": " + string.Join("; ", parts) : ""));
        // Only children with activeSelf set are listed. The object named in the command is printed
        // even when it is inactive.
        for (int i = 0; i < go.transform.childCount; i++)
            if (go.transform.GetChild(i).gameObject.activeSelf) Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }

    /// <summary>
    /// White, the default, is left out, so only tinted graphics show a colour.
    /// </summary>
    static string Tint(Graphic g) => g.color.Equals(Color.white) ? "" : " " + g.color;

    /// <summary>
    /// The arms are tested top to bottom, and a component matching several types gets the first
    /// one. The last arm reads enabled through Behaviour for the four image effects.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Text t => "Text \"" + t.text + "\"" + Tint(t),
        Image i => "Image " + (i.sprite == null ? "blank" : i.sprite.name) + Tint(i),
        Scrollbar s => "Scrollbar size " + s.size,
        Slider s => "Slider value " + s.value,
        Button b => b.interactable ? "Button" : "Button not interactable",
        Animator a => "Animator state \"" + a.state + "\" speed " + a.speed + string.Concat(a.bools.Select(p => " " + p.Key + "=" + p.Value)),
        AudioSource a => "AudioSource volume " + a.volume,
        Light l => "Light intensity " + l.intensity,
        Camera cam => "Camera size " + cam.orthographicSize,
        Renderer r => "Renderer " + (r.enabled ? "shown" : "hidden") + ", queue " + r.sharedMaterial.renderQueue,
        Collider col => col.GetType().Name + (col.enabled ? " on" : " off"),
        BlurOptimized or ColorCorrectionCurves or Antialiasing or MotionBlur => c.GetType().Name + (((Behaviour)c).enabled ? " on" : " off"),
        _ => null
    };
}
