// Stand-in for UnityEngine's AudioSource and AudioClip: nothing is heard; each sound played prints a line.
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;

        internal override void EngineEnabled()
        {
            if (playOnAwake && clip != null)
            {
                Play();
            }
        }

        public void Play()
        {
            Report(clip);
        }

        /// <summary>
        /// Stop does nothing in this stub; in Unity it halts the clip the source is playing.
        /// </summary>
        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Report(oneShot);
        }

        private void Report(AudioClip played)
        {
            if (played != null && isActiveAndEnabled && !mute)
            {
                Engine.Print("[sound] " + name + ": " + played.name + (volume < 1f ? " (volume " + volume.ToString("0.##", CultureInfo.InvariantCulture) + ")" : ""));
            }
        }
    }
}
