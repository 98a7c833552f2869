// Stand-in for UnityEngine's Animator, Animation, AnimationClip and StateMachineBehaviour: clips are played by name and
// their events (time, method name, int) are sent to the object as time passes; nothing moves.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public bool loop;
        internal readonly List<AnimationEvent> _events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt)
        {
            _events.Add(evt);
            _events.Sort((a, b) => a.time.CompareTo(b.time));
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    /// <summary>
    /// Plays one clip, firing its events on a target as time passes.
    /// </summary>
    internal class ClipPlayer
    {
        internal AnimationClip clip;
        internal float time;
        private int _nextEvent;

        internal ClipPlayer(AnimationClip clip)
        {
            this.clip = clip;
        }

        internal bool Finished => !clip.loop && time >= clip.length;

        internal void Advance(float dt, GameObject target)
        {
            if (Finished)
            {
                return;
            }
            time += dt;
            while (true)
            {
                while (_nextEvent < clip._events.Count && clip._events[_nextEvent].time <= time)
                {
                    AnimationEvent e = clip._events[_nextEvent++];
                    target.SendMessage(e.functionName, e.intParameter);
                }
                if (!clip.loop || time < clip.length)
                {
                    return;
                }
                time -= clip.length;
                _nextEvent = 0;
            }
        }
    }

    public class Animator : Behaviour, IFrameTick
    {
        public class State
        {
            public string name;
            public AnimationClip clip;
            /// <summary>
            /// The state that follows when a clip that does not loop ends.
            /// </summary>
            public string next;
            public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        }

        public readonly List<State> states = new List<State>();
        private readonly Dictionary<string, bool> _parameters = new Dictionary<string, bool>();
        private State _current;
        private ClipPlayer _player;

        public string CurrentState => _current?.name;

        /// <summary>
        /// Enters the state; a state already playing goes on.
        /// </summary>
        public void Play(string stateName)
        {
            State state = states.FirstOrDefault(s => s.name == stateName);
            if (state == null)
            {
                Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName);
                return;
            }
            if (state == _current && !_player.Finished)
            {
                return;
            }
            // State behaviours get an empty AnimatorStateInfo and layer 0, unlike Unity, which
            // passes the state's details and its layer index.
            _current?.behaviours.ForEach(b => b.OnStateExit(this, default(AnimatorStateInfo), 0));
            _current = state;
            _player = new ClipPlayer(state.clip ?? new AnimationClip { name = state.name });
            state.behaviours.ForEach(b => b.OnStateEnter(this, default(AnimatorStateInfo), 0));
        }

        /// <summary>
        /// A trigger leads to the state of that name, when there is one.
        /// </summary>
        public void SetTrigger(string name)
        {
            _parameters[name] = true;
            // A trigger jumps straight to the state of the same name, and a trigger with no such
            // state does nothing, unlike Unity, where triggers act only through the controller's
            // transitions.
            if (states.Any(s => s.name == name))
            {
                Play(name);
            }
        }

        public void SetBool(string name, bool value)
        {
            // The value is stored but nothing reads it, so no state changes; in Unity bools drive
            // the controller's transitions.
            _parameters[name] = value;
        }

        void IFrameTick.FrameTick(float dt)
        {
            if (_player == null)
            {
                return;
            }
            _player.Advance(dt, gameObject);
            if (_player.Finished && _current.next != null)
            {
                Play(_current.next);
            }
        }
    }

    /// <summary>
    /// The legacy clip player.
    /// </summary>
    public class Animation : Behaviour, IFrameTick
    {
        private readonly Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();
        private ClipPlayer _player;

        public void AddClip(AnimationClip clip, string newName)
        {
            _clips[newName] = clip;
        }

        public bool Play(string animation)
        {
            if (!_clips.TryGetValue(animation, out AnimationClip clip))
            {
                return false;
            }
            _player = new ClipPlayer(clip);
            return true;
        }

        void IFrameTick.FrameTick(float dt)
        {
            _player?.Advance(dt, gameObject);
        }
    }
}
