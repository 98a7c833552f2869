/*
 * Builds the text snapshot that Program compares. It writes one "key: value" line per category of
 * active objects, one per enabled Text, one for the music clip, and then one per probe a scene
 * registered. A line whose value is null or empty is left out, so a category that empties vanishes
 * and Program prints it as "key: -". Probes stay until Clear, which each scene builder calls
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What a player sees and hears now, a line per thing: the screen's views, buttons and texts, and what each scene
/// registers about its world.
/// </summary>
public static class Report
{
    /// <summary>
    /// Probes are evaluated again at every snapshot and are listed in the order they were
    /// registered.
    /// </summary>
    private static readonly List<(string key, Func<string> value)> _probes = new List<(string, Func<string>)>();

    public static void Probe(string key, Func<string> value)
    {
        _probes.Add((key, value));
    }

    public static void Clear()
    {
        _probes.Clear();
    }

    public static List<string> Snapshot()
    {
        var lines = new List<string>();
        // Only objects active in the hierarchy are reported.
        GameObject[] shown = Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
        // The scene name gets " (paused)" while timeScale is 0.
        Add(lines, "scene", SceneManager.GetActiveScene().name + (Time.timeScale == 0f ? " (paused)" : ""));
        // Views are named "parent/name", for example "UI/MainMenu", the same path form as the view
        // names passed to Scenes.Canvas.
        Add(lines, "views", Join(shown.Where(o => o.GetComponent<ViewItemBehaviour>() != null).Select(o => o.transform.parent.name + "/" + o.name)));
        // Buttons also have to pass Visible; toggles and sliders only have to be active.
        Add(lines, "buttons", Join(shown.Where(o => o.GetComponent<Button>() != null && Visible(o)).Select(o => o.name)));
        Add(lines, "toggles", Join(shown.Select(o => o.GetComponent<Toggle>()).Where(t => t != null).Select(t => t.name + (t.isOn ? " [x]" : " [ ]"))));
        // "0.##" drops trailing zeros: 5.5 prints "5.5" and 3 prints "3".
        Add(lines, "sliders", Join(shown.Select(o => o.GetComponent<Slider>()).Where(s => s != null).Select(s => s.name + " " + s.value.ToString("0.##"))));
        // Each enabled Text gets its own line keyed by its object name.
        foreach (Text text in shown.Select(o => o.GetComponent<Text>()).Where(t => t != null && t.enabled))
        {
            Add(lines, "text " + text.name, text.text);
        }
        Add(lines, "music", Music.inst != null && Music.inst.source.clip != null ? Music.inst.source.clip.name : null);
        foreach (var (key, value) in _probes)
        {
            Add(lines, key, value());
        }
        return lines;
    }

    /// <summary>
    /// Shown, and not hidden by its animation (the hint icons).
    /// </summary>
    public static bool Visible(GameObject o)
    {
        Animator animator = o.GetComponent<Animator>();
        // An object with an Animator counts as shown only in the Show, Idle or WaitAnim state; any
        // other state hides it.
        return o.activeInHierarchy && (animator == null || animator.CurrentState == "Show" || animator.CurrentState == "Idle" || animator.CurrentState == "WaitAnim");
    }

    private static void Add(List<string> lines, string key, string value)
    {
        if (!string.IsNullOrEmpty(value))
        {
            lines.Add(key + ": " + value);
        }
    }

    private static string Join(IEnumerable<string> items)
    {
        return string.Join(", ", items);
    }

    public static string Place(Transform t)
    {
        // The yaw is rounded, and % 360 turns 360 into 0, so 359.6 prints as 0°.
        return t.position + " facing " + Mathf.RoundToInt(t.eulerAngles.y) % 360 + "°";
    }
}
