/*
 * Builds scene content in code, as a scene file would when loaded. Obj makes a placed GameObject.
 * Add attaches a component and fills named members through Set, which uses reflection so that
 * private serialized fields can be written. The other helpers are built from these two and return
 * what they made, so callers can wire it into the next call.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the editor does for a scene file: objects, components, serialized values and OnClick wiring.
/// </summary>
public static class Build
{
    /// <summary>
    /// With a parent, position and yaw are local to that parent; without one they are world values.
    /// Yaw turns only about Y, so yaw 90 gives Euler (0, 90, 0). SetActive runs last, after the
    /// transform and tag are set, so an object can be built hidden.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3), float yaw = 0f, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = position;
        go.transform.localRotation = Quaternion.Euler(0, yaw, 0);
        if (tag != null)
        {
            go.tag = tag;
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Pairs are applied in the order given, so a repeated name keeps the last value. An unknown
    /// name throws only after the component is already attached.
    /// </summary>
    public static T Add<T>(GameObject go, params (string field, object value)[] values) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        foreach (var (field, value) in values)
        {
            Set(c, field, value);
        }
        return c;
    }

    /// <summary>
    /// Sets a serialized field or property of any access, as the inspector does.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // Checks one type at a time with DeclaredOnly, from the runtime type up to object, so
        // private members of base classes are found too. At each level a field wins over a
        // property of the same name, and a property counts only if it has a setter. The value is
        // passed as object, so a wrong type fails inside reflection's SetValue.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            FieldInfo f = t.GetField(field, all);
            if (f != null)
            {
                f.SetValue(target, value);
                return;
            }
            PropertyInfo p = t.GetProperty(field, all);
            if (p != null && p.CanWrite)
            {
                p.SetValue(target, value);
                return;
            }
        }
        throw new ArgumentException(target.GetType().Name + " has no field " + field);
    }

    /// <summary>
    /// A solid (or trigger) box in the world.
    /// </summary>
    public static GameObject Block(string name, Vector3 center, Vector3 size, string tag = null, bool trigger = false)
    {
        // A block is always a root with no yaw, so its size follows the world axes. For example,
        // centre y 1.5 with size y 3 spans y 0 to 3.
        GameObject go = Obj(name, null, center, 0, tag);
        Add<BoxCollider>(go, ("size", size), ("isTrigger", trigger));
        return go;
    }

    public static GameObject Point(string name, Vector3 position, float yaw = 0f)
    {
        return Obj(name, null, position, yaw);
    }

    public static Button Button(string name, Transform parent, params UnityAction[] onClick)
    {
        GameObject go = Obj(name, parent);
        Add<Image>(go);
        var button = Add<Button>(go);
        foreach (UnityAction call in onClick)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    /// <summary>
    /// A button carrying one of the game's own button scripts.
    /// </summary>
    public static T Btn<T>(string name, Transform parent, params (string field, object value)[] values) where T : Component, new()
    {
        // The button itself gets no listeners, and the values go to T only, not to the Button or
        // the Image.
        return Add<T>(Button(name, parent).gameObject, values);
    }

    public static Toggle Toggle(string name, Transform parent, ToggleGroup group = null)
    {
        var toggle = Add<Toggle>(Obj(name, parent));
        toggle.group = group;
        return toggle;
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        return Add<Text>(Obj(name, parent), ("text", text));
    }

    public static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    public static AnimationClip Anim(string name, float length = 1f, bool loop = false, params (float time, string method, int arg)[] events)
    {
        // Each tuple becomes one event. For example, (0.6, OnHit, 1) names OnHit with intParameter
        // 1 at 0.6 seconds.
        var clip = new AnimationClip { name = name, length = length, loop = loop };
        foreach (var e in events)
        {
            clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.method, intParameter = e.arg });
        }
        return clip;
    }

    public static AudioSource Audio(GameObject go, AudioClip clip = null)
    {
        return Add<AudioSource>(go, ("clip", clip), ("playOnAwake", false));
    }

    public static Animator Animator(GameObject go, params AnimationClip[] clips)
    {
        var animator = Add<Animator>(go);
        // Each state takes its clip's name, which is what State looks up. With duplicate names,
        // State returns the first match.
        animator.states.AddRange(clips.Select(c => new Animator.State { name = c.name, clip = c }));
        return animator;
    }

    public static Animator.State State(Animator animator, string name)
    {
        return animator.states.First(s => s.name == name);
    }

    public static PlaySound Sounds(GameObject go, params string[] sets)
    {
        // The AudioSource sits on the PlaySound's own object. Each set name s gets two clips, s_1
        // and s_2; for example, grass gives grass_1 and grass_2.
        var playSound = Add<PlaySound>(go, ("source", Audio(go)));
        playSound.sets = sets.Select(s => new PlaySound.ClipSet { name = s, clips = new[] { Clip(s + "_1"), Clip(s + "_2") }.ToList() }).ToList();
        return playSound;
    }
}
