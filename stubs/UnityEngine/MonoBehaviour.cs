// Stand-in for UnityEngine.MonoBehaviour and what it runs over frames: coroutines, WaitForSeconds, Invoke, Time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var routine = Messages.Call(this, methodName) as IEnumerator;
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }

        /// <summary>
        /// Stops only the coroutines that were started by this method name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, c => c._methodName == methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(this, c => c == routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal string _methodName;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal float _resumeAt = -1f;
        internal System.Func<bool> _waitFor;
        internal int _lastFrame;
        internal bool _done;
    }

    /// <summary>
    /// Waits in scaled time, so it does not end while timeScale is 0.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    /// <summary>
    /// An asynchronous scene load: progress climbs to 0.9, then the scene activates.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Every load here takes this fixed second of unscaled time, whatever the scene; in Unity
        /// the time depends on the loading work.
        /// </summary>
        internal const float LoadTime = 1f;
        internal int _sceneIndex;
        internal float _startTime;

        public bool isDone { get; internal set; }

        public float progress
        {
            get { return isDone ? 1f : Mathf.Min(0.9f, (Time.unscaledTime - _startTime) / LoadTime * 0.9f); }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }
}
