/*
 * Runs the game from typed commands on standard input. It registers the scenes, loads build index
 * 0, steps two frames and prints a first snapshot of the screen. Each command then becomes a
 * handler call, a slider value or a run of fixed frames. After each command it prints the engine
 * output it buffered, with repeat counts, and only the report lines that differ from the previous
 * snapshot, plus "key: -" for each key that disappeared.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: loads the first scene of the build list, then plays typed commands as touches and waiting, and answers
/// each with what changed on the screen.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every simulated frame advances 0.02 seconds, so "wait 1" runs 50 frames.
    /// </summary>
    private const float FrameTime = 0.02f;
    private const string Usage = "commands: click NAME | slide NAME VALUE | drag NAME DX DY | release NAME | wait SECONDS | screen | quit";
    /// <summary>
    /// Lines the engine prints between flushes; Flush drains it after startup and after each
    /// command.
    /// </summary>
    private static readonly List<string> _printed = new List<string>();

    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // The seed value must be the argument right after "--seed".
        int seed = Array.IndexOf(args, "--seed");
        if (seed >= 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
        }
        // Output is routed into the buffer before any scene loads, so lines printed while loading
        // are captured too.
        Engine.Output = _printed.Add;
        Scenes.Register();
        SceneManager.LoadScene(0);
        // A zero-length frame and then one regular frame run before the first snapshot, so it
        // shows the scene after one full step.
        Engine.Frame(0f);
        Engine.Frame(FrameTime);
        Flush();
        // The last printed snapshot, kept as the baseline that the next snapshot is compared with.
        List<string> shown = Report.Snapshot();
        shown.ForEach(Console.WriteLine);

        string line;
        // The loop ends at end of input, on "quit", or when the engine asks to quit.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // The trimmed command is echoed so each block of output follows the command that
            // caused it.
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit")
            {
                break;
            }
            try
            {
                // RunStarts is called on both sides of the command, so pending starts run before
                // it acts and again after it.
                Engine.RunStarts();
                Run(words);
                Engine.RunStarts();
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // A number that doesn't parse or a missing argument prints the usage line.
                _printed.Add(Usage);
            }
            catch (Exception e)
            {
                // Any other failure, such as Find's "nothing to touch" message, is printed as a
                // line and the loop goes on.
                _printed.Add(e.Message);
            }
            Flush();
            List<string> now = Report.Snapshot();
            // "screen" reprints every line; any other command prints only lines that were not in
            // the previous snapshot.
            foreach (string state in words[0] == "screen" ? now : now.Except(shown))
            {
                Console.WriteLine(state);
            }
            // A key that was present before and is gone now prints as "key: -", for example a text
            // that became empty.
            foreach (string key in shown.Select(Key).Except(now.Select(Key)))
            {
                Console.WriteLine(key + ": -");
            }
            shown = now;
        }
    }

    private static string Key(string state)
    {
        // The key is the text before the first colon. Every report line is built as "key: value",
        // so the colon is always found. "text Score: 5" gives "text Score".
        return state.Substring(0, state.IndexOf(':'));
    }

    private static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                // A click reaches only the first handler found, while drag and release reach every
                // handler on every matching object.
                Find<IPointerClickHandler>(words[1]).First().OnPointerClick(new PointerEventData());
                break;
            case "slide":
                // The Slider clamps the value to its range and raises onValueChanged, so listeners
                // see the change.
                Find<Slider>(words[1]).First().value = Number(words[2]);
                break;
            case "drag":
                var delta = new Vector2(Number(words[2]), Number(words[3]));
                Find<IDragHandler>(words[1]).ToList().ForEach(h => h.OnDrag(new PointerEventData { delta = delta }));
                break;
            case "release":
                Find<IPointerUpHandler>(words[1]).ToList().ForEach(h => h.OnPointerUp(new PointerEventData()));
                break;
            case "wait":
                // The seconds are rounded to whole frames: "wait 0.5" runs 25 frames, and zero or
                // negative values run none. The loop also stops early once the engine asks to
                // quit.
                for (int i = Mathf.RoundToInt(Number(words[1]) / FrameTime); i > 0 && !Engine.QuitRequested; i--)
                {
                    Engine.Frame(FrameTime);
                }
                break;
            case "screen":
                break;
            default:
                _printed.Add(Usage);
                break;
        }
    }

    private static float Number(string word)
    {
        // Invariant culture makes "0.5" parse the same on every locale. Bad text throws
        // FormatException, which prints the usage line.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// What a touch on the named object reaches: its handlers, while it is shown.
    /// </summary>
    private static IEnumerable<T> Find<T>(string name)
    {
        // Only objects that Report.Visible accepts count, so a hint icon hidden by its animation
        // can't be touched. Objects sharing the name all contribute their handlers.
        T[] found = Engine.Objects.Where(o => o.name == name && Report.Visible(o)).SelectMany(o => o.GetComponents<T>()).ToArray();
        if (found.Length == 0)
        {
            throw new InvalidOperationException("nothing to touch: no " + name + " is shown");
        }
        return found;
    }

    /// <summary>
    /// Prints what the engine printed, each line once, with how often it came.
    /// </summary>
    private static void Flush()
    {
        // Equal lines are merged in order of first appearance: a line printed three times prints
        // once as "line (x3)".
        foreach (var group in _printed.GroupBy(l => l))
        {
            Console.WriteLine(group.Count() > 1 ? group.Key + " (x" + group.Count() + ")" : group.Key);
        }
        _printed.Clear();
    }
}
