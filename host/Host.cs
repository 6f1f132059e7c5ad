// The host's part of the Unity player: buttons, and the typed commands that become clicks, drags
// and passing time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>A button's OnClick: the public methods wired to it, called in order.</summary>
public class Button : MonoBehaviour
{
    /// <summary>
    /// Click calls these in list order; an exception thrown by one is logged and the rest still
    /// run.
    /// </summary>
    public List<Action> onClick = new List<Action>();
}

public static class Host
{
    /// <summary>
    /// One frame of a 60-per-second clock; every command except wait advances exactly one.
    /// </summary>
    public const float FrameTime = 1f / 60;

    /// <summary>Runs one command, then one frame; wait runs its own frames.</summary>
    public static void Run(string line)
    {
        // Extra spaces are dropped, so "click  Play" still works; a blank line gives no words,
        // FirstOrDefault returns null, and no frame runs.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            // The word-count guards send a known command with the wrong number of arguments to
            // default, where it is reported as unknown but still gets its one frame.
            case "show" when words.Length == 1:
                Show();
                break;
            case "click" when words.Length == 2:
                Click(words[1]);
                break;
            case "drag" when words.Length == 3:
                Drag(words[1], words[2]);
                break;
            // Invariant parsing reads "0.5" the same under any locale; a word that is not a number
            // falls through to default.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // Seconds become whole frames: 0.5 / (1/60) = 30 frames. 0.005 gives 0.3, which
                // rounds to 0, so no frame runs; a negative time also runs none.
                frames = (int)Math.Round(seconds / FrameTime);
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
        for (int i = 0; i < frames; i++) PlayerLoop.Frame(FrameTime);
    }

    /// <summary>Every object of the loaded scene, hidden ones included.</summary>
    public static List<GameObject> Objects()
    {
        // Depth first, each parent before its children, with roots in the order SceneRoots gives;
        // inactive objects and everything under them are kept.
        var found = new List<GameObject>();
        void Walk(Transform t)
        {
            found.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i));
        }
        foreach (var root in PlayerLoop.SceneRoots()) Walk(root.transform);
        return found;
    }

    /// <summary>
    /// An object counts only if it is active in the hierarchy and its first Button component is
    /// enabled, so the buttons of a hidden panel drop out of the list.
    /// </summary>
    public static List<Button> Buttons() => Objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Button>()).Where(b => b != null && b.enabled).ToList();

    private static void Click(string name)
    {
        // Names are matched exactly; when several buttons share a name, the first in walk order is
        // pressed.
        var button = Buttons().Find(b => b.name == name);
        if (button == null)
        {
            Console.WriteLine("No button to press: " + name);
            return;
        }
        foreach (var action in button.onClick)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }
    }

    private static void Drag(string from, string to)
    {
        // Ids are the GetInstanceID numbers that Show prints. The scene is walked again for each
        // lookup, and an object that is not active in the hierarchy can be neither dragged nor
        // targeted.
        GameObject Find(string id) => Objects().Find(o => o.activeInHierarchy && o.GetInstanceID().ToString() == id);
        GameObject dragged = Find(from), target = Find(to);
        if (dragged == null || target == null)
        {
            // When both ids are missing, only 'from' is reported.
            Console.WriteLine("No object with id " + (dragged == null ? from : to));
            return;
        }
        EventSystem.DragAndDrop(dragged, target);
    }

    private static void Show()
    {
        Console.WriteLine(SceneManager.GetActiveScene().name);
        foreach (var root in PlayerLoop.SceneRoots()) Show(root.transform, 0);
        Console.WriteLine("buttons: " + string.Join(", ", Buttons().Select(b => b.name)));
    }

    private static void Show(Transform t, int depth)
    {
        var o = t.gameObject;
        // Unlike Objects, an object that is switched off ends the walk here, so neither it nor any
        // of its children is printed.
        if (!o.activeSelf) return;
        var line = $"{new string(' ', depth * 2)}{o.GetInstanceID()} {o.name} {t.position}";
        foreach (var text in o.GetComponents<TextMeshProUGUI>())
        {
            // Empty labels are left out; other labels are printed in quotes.
            if (text.text != "") line += $" \"{text.text}\"";
        }
        foreach (var image in o.GetComponents<Image>())
        {
            line += " image " + ColourName(image.color) + (image.sprite != null ? " " + image.sprite.name : "");
        }
        foreach (var animator in o.GetComponents<Animator>())
        {
            if (animator.runtimeAnimatorController != null) line += " animator " + animator.runtimeAnimatorController.name;
            if (animator.lastTrigger != null) line += " trigger " + animator.lastTrigger;
        }
        foreach (var audio in o.GetComponents<AudioSource>())
        {
            // Only sources playing in this frame are listed; a playing source with no clip prints
            // "played" with nothing after it.
            if (audio.isPlaying) line += " played " + audio.clip?.name;
        }
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }

    private static readonly Dictionary<string, Color> ColourNames = new Dictionary<string, Color>
    {
        ["white"] = Color.white, ["red"] = Color.red, ["green"] = Color.green, ["gray"] = Color.gray, ["clear"] = Color.clear,
    };

    private static string ColourName(Color c)
    {
        foreach (var pair in ColourNames)
        {
            // A colour must match exactly; any other colour is shown by its ToString.
            if (pair.Value.Equals(c)) return pair.Key;
        }
        return c.ToString();
    }
}
