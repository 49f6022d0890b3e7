/*
 * Reads commands from standard input, one a line, until input ends, and prints each result after
 * "> "; a line that is blank or only a comment prints nothing. Run splits a line into words and
 * handles the prefs, scene, time, click and GUI commands itself. It sends the rest to a GameObject
 * named by the second word, reaching its scripts through SendMessage and reflection. An exception
 * in any command becomes a "could not run" message, so one bad line never ends the run.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part for the game's scripts: builds the scenes, runs the frames, and turns
/// typed commands, one a line, into what physics, input and the UI would hand the scripts.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Seconds of game time per simulated frame, before time scale; "wait 1.5" runs round(1.5 /
    /// 0.02) = 75 frames.
    /// </summary>
    const double frame = 0.02;

    static void Main()
    {
        // Invariant culture for the whole thread, so "1.5" parses and numbers print with a dot
        // whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string result;
            try
            {
                result = Run(line);
            }
            catch (Exception e)
            {
                result = "could not run \"" + line + "\": " + e.Message;
            }
            if (result != null) Console.WriteLine("> " + result);
        }
    }

    public static string Run(string line)
    {
        // Text after # is a comment and spaces may repeat: "load  Gameplay # go" gives the words
        // load and Gameplay, while a blank or comment-only line gives none.
        string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return null;
        string arg = w.Length > 1 ? w[1] : "";
        GameObject target = Host.Find(arg);
        switch (w[0])
        {
            case "level":
            case "mode":
                PlayerPrefs.SetInt(w[0] == "level" ? GameConstant.currentLevelpref : GameConstant.ModePref, int.Parse(arg));
                return w[0] + " " + arg + " saved";
            case "load":
                if (!Scenes.All.TryGetValue(arg, out Action build)) return "no scene " + arg;
                // Order matters: LoadScene destroys every object not kept by DontDestroyOnLoad, so
                // the builder must run after it or its new objects would go too. An unknown name
                // returns before anything is unloaded.
                SceneManager.LoadScene(arg);
                build();
                return "loaded " + arg;
            case "wait":
                int frames = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / frame);
                for (int i = 0; i < frames; i++) Host.Frame(frame);
                return "ran " + frames + " frames, time scale " + Time.timeScale;
            case "click":
                // Needs x and y as the second and third words; a missing y throws and is reported
                // by Main.
                Host.Click(float.Parse(arg, CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
                return "click queued";
            case "show" when arg == "gui":
                return "gui: " + string.Join(" | ", GUI.drawn);
        }
        if (!new[] { "enter", "leave", "hit", "send", "set", "show" }.Contains(w[0])) return "unknown command " + w[0];
        if (target == null) return "no object " + arg;
        switch (w[0])
        {
            case "enter":
            case "leave":
            case "hit":
                // hit always strikes the target with the player; enter and leave take the racer,
                // player or enemy, from the third word.
                string who = w[0] == "hit" ? "player" : w[2];
                Collider racer = Racer(who);
                if (racer == null) return "no " + who + " collider";
                // A collision hands over a Collision naming the collider's own object, a trigger
                // the Collider itself.
                if (w[0] == "hit") target.SendMessage("OnCollisionEnter", new Collision { gameObject = racer.gameObject });
                else target.SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", racer);
                return who + " " + w[0] + "s " + arg;
            case "send":
                target.SendMessage(w[2], w.Length > 3 ? Value(target, w[3]) : null);
                return "sent " + w[2] + " to " + arg;
            case "set":
                // The third word is Type.field, as in "set Timer TimeScript.TimerVal 90"; the
                // first component whose class name matches exactly is used, and only its public
                // fields are found.
                string[] member = w[2].Split('.');
                Component component = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == member[0]);
                FieldInfo field = component?.GetType().GetField(member[1]);
                if (field == null) return "no " + w[2] + " on " + arg;
                field.SetValue(component, Convert.ChangeType(w[3], field.FieldType, CultureInfo.InvariantCulture));
                return "set " + w[2] + " = " + w[3];
            case "show":
                return Show(target);
        }
        return null;
    }

    /// <summary>The player vehicle's or the enemy's collider, two levels below its root.</summary>
    static Collider Racer(string who)
    {
        // Any name but player or enemy gives null; so does a missing or destroyed root, since the
        // test below uses Object's bool conversion.
        GameObject root = who == "player" ? Gameplay_Script_Handler.gsh?.Player : who == "enemy" ? Host.Find("Enemy") : null;
        // Follows the Root, Body, Collider layout that Scenes.Racer builds; a root with no child
        // throws.
        return root ? root.transform.GetChild(0).GetChild(0).GetComponent<Collider>() : null;
    }

    /// <summary>true/false, a number, or the value of a script's field of that name, such as a clip.</summary>
    static object Value(GameObject target, string text)
    {
        if (bool.TryParse(text, out bool flag)) return flag;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number)) return number;
        // Tried in order: "true" becomes a bool, "3" a float and never an int, then the first
        // non-null public field of that name on any script of the target. If none of these
        // matches, the text itself is returned.
        return target.GetComponents<MonoBehaviour>().Select(m => m.GetType().GetField(text)?.GetValue(m)).FirstOrDefault(v => v != null) ?? text;
    }

    static string Show(GameObject obj)
    {
        var components = obj.GetComponents<Component>().Where(c => !(c is Transform)).Select(c =>
            c.GetType().Name + " {" + string.Join(", ",
                c.GetType().GetFields().Select(f => f.Name + "=" + Format(f.GetValue(c))).Concat(
                c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Select(p => p.Name + "=" + Format(p.GetValue(c))))) + "}");
        return obj.name + (obj.activeSelf ? " active" : " inactive") + " at " + obj.transform.position
            + " scale " + obj.transform.localScale + ": " + string.Join("; ", components);
    }

    static string Format(object value)
    {
        switch (value)
        {
            case null: return "null";
            // Strings are matched before IEnumerable, which they also implement, so they print
            // quoted rather than as characters; dictionaries likewise come before lists.
            case string text: return "\"" + text + "\"";
            case IDictionary map: return string.Join(" ", map.Keys.Cast<object>().Select(k => k + ":" + map[k]));
            case IEnumerable list: return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
            // 0.25 prints as 0.25 and one third as 0.333.
            case float number: return number.ToString("0.###", CultureInfo.InvariantCulture);
            default: return value.ToString();
        }
    }
}
