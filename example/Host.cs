// Plays Unity's part for the game: loads scene 0, runs the frame loop, sends pointer clicks the
// way Unity's event system does, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// LoadScene only records the index; the Step below reads the scene and runs Awake at its end,
    /// so the scene's Start methods wait for the next Step.
    /// </summary>
    public static void Start()
    {
        SceneManager.LoadScene(0);
        Engine.Step();
    }

    public static void Wait(float seconds)
    {
        // The count is seconds over the frame time, rounded: with a 0.02 s frame, 0.1 gives 5
        // frames, and a wait under half a frame gives none.
        for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
        {
            Engine.Step();
        }
    }

    /// <summary>The topmost active object whose path ends with the given name or path.</summary>
    public static GameObject Find(string path)
    {
        List<GameObject> objects = Engine.SceneObjects();
        // SceneObjects lists parents before children in drawing order, so walking it backwards
        // returns the last-drawn match, the one on top.
        for (int i = objects.Count - 1; i >= 0; i--)
        {
            string full = "/" + PathOf(objects[i].transform);
            // The leading "/" on both sides makes the match start at a name boundary:
            // "/Canvas/Panel/Button" matches "Button" and "Panel/Button" but not "ton".
            if (objects[i].activeInHierarchy && full.EndsWith("/" + path))
            {
                return objects[i];
            }
        }
        return null;
    }

    /// <summary>Sends a pointer click; says why an object takes none.</summary>
    public static string Click(string path)
    {
        GameObject target = Find(path);
        if (target == null)
        {
            return "no active object " + path;
        }
        // Only the target's own Image and the CanvasGroups above it can refuse the click.
        Image image = target.GetComponent<Image>();
        if (image != null && !image.raycastTarget)
        {
            return path + " takes no clicks";
        }
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && !group.blocksRaycasts)
            {
                return path + " takes no clicks now";
            }
        }
        // As in Unity, the click goes to the nearest object up the tree that handles it.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            // Asking for Unity's EventTrigger also finds the game's subclass, whose OnPointerClick
            // override calls its onClick.
            UnityEngine.EventSystems.EventTrigger trigger = t.GetComponent<UnityEngine.EventSystems.EventTrigger>();
            if (trigger != null)
            {
                trigger.OnPointerClick(new PointerEventData());
                // Null means the click was taken; Program prints only non-null replies.
                return null;
            }
        }
        return "nothing on " + path + " takes the click";
    }

    public static void Show(TextWriter output)
    {
        foreach (Transform root in Engine.Roots)
        {
            Show(root, 0, output);
        }
    }

    private static void Show(Transform transform, int depth, TextWriter output)
    {
        // An inactive object is skipped with its whole subtree, even where children are active
        // themselves.
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        string line = new string(' ', depth * 2) + transform.name;
        Text text = transform.GetComponent<Text>();
        if (text != null)
        {
            line += " \"" + text.text + "\"" + Alpha(text);
        }
        Image image = transform.GetComponent<Image>();
        if (image != null)
        {
            line += " [" + (image.sprite != null ? image.sprite.name : "image") + "]" + Alpha(image);
        }
        output.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), depth + 1, output);
        }
    }

    private static string Alpha(Graphic graphic)
    {
        // Nothing is added at full opacity; otherwise at most two decimals are shown, so 0.5 gives
        // " alpha 0.5" and 0.333 gives " alpha 0.33".
        return graphic.color.a == 1f ? string.Empty : " alpha " + graphic.color.a.ToString("0.##", CultureInfo.InvariantCulture);
    }

    public static string PathOf(Transform transform)
    {
        // Builds the path from the root down with no leading slash, for example
        // "Canvas/Panel/Button".
        return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
    }
}
