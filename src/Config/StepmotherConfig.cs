/*
 * Tuning asset for the stepmother. The host sets its four public fields when it builds the project
 * context. SlowStepmother is a speed multiplier loaded from PlayerPrefs on first read and saved
 * back on every write.
 */
using UnityEngine;

namespace Config
{
    [CreateAssetMenu(fileName = "StepmotherConfig", menuName = "Config/Stepmother config")]
    public class StepmotherConfig : ScriptableObject
    {
        public float VisionAngle;
        public float PatrolPointWaitTime;
        public float RotatingSpeed;
        public float DistanceToKill;

        /// <summary>
        /// -1 marks "not loaded yet"; the first read pulls the value from PlayerPrefs, or 1.
        /// </summary>
        private float _slowStepmother = -1f;
        public float SlowStepmother
        {
            get
            {
                if (_slowStepmother == -1f)
                {
                    _slowStepmother = PlayerPrefs.GetFloat("SlowStepmother", 1f);
                }
                return _slowStepmother;
            }
            set
            {
                _slowStepmother = value;
                // Every set writes to PlayerPrefs at once, so a new instance reads the same
                // multiplier back.
                PlayerPrefs.SetFloat("SlowStepmother", _slowStepmother);
            }
        }
    }
}
