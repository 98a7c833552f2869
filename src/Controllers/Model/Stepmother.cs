/*
 * The stepmother's AI model. It holds detection flags, tuning values copied once from the injected
 * StepmotherConfig, and a moving state. Every write to that state raises the StartMoving or
 * StopMoving event.
 */
namespace Controllers.Model
{
    using Config;
    using Zenject;

    public class Stepmother
    {
        private bool _isMoving;
        public delegate void OnValueChange(object sender);
        public event OnValueChange StartMoving;
        public event OnValueChange StopMoving;

        public bool IsMoving
        {
            get
            {
                return _isMoving;
            }
            set
            {
                // The events fire before _isMoving changes, so a handler that reads IsMoving sees
                // the old value. They also fire on every write, even when the value does not
                // change.
                if (value) StartMoving?.Invoke(this);
                else StopMoving?.Invoke(this);

                _isMoving = value;
            }
        }

        public bool WasDetectPlayer { get; set; }
        public bool CanCatchPlayer { get; set; }
        public bool IsPlayerDetectingNow { get; set; }
        public bool IsPlayerCathced
        {
            // Example: if she can catch the player but is not currently seeing him, the result is
            // false.
            get { return CanCatchPlayer && IsPlayerDetectingNow; }
        }

        public float VisionAngle { get; set; }

        public float PatrolPointWaitTime { get; set; }
    
        public float RotatingSpeed { get; set; }

        public float DistanceToKill { get; set; }

        [Inject]
        public Stepmother(StepmotherConfig config)
        {
            VisionAngle = config.VisionAngle;
            PatrolPointWaitTime = config.PatrolPointWaitTime;
            RotatingSpeed = config.RotatingSpeed;
            DistanceToKill = config.DistanceToKill;
        }
    }
}
