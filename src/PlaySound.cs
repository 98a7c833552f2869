using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Named sets of clips. PlayRand plays a random clip of one set.
/// </summary>
public class PlaySound : MonoBehaviour
{
    [Serializable]
    public class ClipSet
    {
        public string name;
        public List<AudioClip> clips;
    }

    public AudioSource source;
    public List<ClipSet> sets;

    /// <summary>
    /// Throws if no set has this name.
    /// </summary>
    public void PlayRand(string name)
    {
        List<AudioClip> clips = sets.Find(x => x.name == name).clips;
        source.PlayOneShot(clips[Random.Range(0, clips.Count)]);
    }
}
