/*
 * Swings a door around its local Y axis. Start records the resting angles. OpenDoor picks a swing
 * direction from the creature's x offset to the parent. Update then blends from start to
 * destination over one second. CloseDoor returns the door to the resting angles from wherever it
 * is. Open and close requests are ignored while an animation runs. Opening turns on
 * NavMeshObstacle carving and closing turns it off.
 */
using Misc;
using UnityEngine;

namespace Unity
{
    public class DoorScript : MonoBehaviour
    {
        private float _speed = 360;

        [SerializeField]
        private float _doorOpeningDegree;

        [SerializeField]
        private Transform _patrolPosition;


        [SerializeField]
        private DoorPositionToMotherClose _doorPositionToMotherClose = DoorPositionToMotherClose.None;

        [SerializeField]
        private AudioClip openSound;

        [SerializeField]
        private AudioClip closeSound;

        private Quaternion startAngle;
        /// <summary>
        /// The two ends of the current animation, set by OpenDoor or CloseDoor and read by Update.
        /// </summary>
        private Quaternion destAngle;
        private AudioSource _audioSource;
        public bool IsOpen
        {
            get;
            set;
        }
        /// <summary>
        /// Captured once in Start. All open and close targets are relative to it.
        /// </summary>
        public Vector3 _doorStartAngle { get; private set; }
        private Vector3 _openingDirection;
        private Transform _parent;


        private bool _doorInAction;

        public Vector3 PatrolPosition
        {
            get
            {
                return _patrolPosition.position;
            }
        }

        public enum DoorPositionToMotherClose
        {
            None,
            Less,
            More
        }

        public bool InPositionToMotherClose
        {
            // Euler angles read back in the 0 to 360 range. For example, a start of 10 opened by
            // -80 reads 290, which counts as More and not Less. None always gives false.
            get
            {
                if (_doorPositionToMotherClose == DoorPositionToMotherClose.Less)
                {
                    if (transform.localEulerAngles.y < _doorStartAngle.y)
                    {
                        return true;
                    }
                }
                else if (_doorPositionToMotherClose == DoorPositionToMotherClose.More)
                {
                    if (transform.localEulerAngles.y > _doorStartAngle.y)
                    {
                        return true;
                    }
                }

                return false;
            }
        }


        private void Start()
        {
            _doorStartAngle = transform.localEulerAngles;
            _audioSource = GetComponent<AudioSource>();
            _parent = transform.parent;
            // The obstacle is optional. Open and close check it for null.
            _obstacle = GetComponent<UnityEngine.AI.NavMeshObstacle>();
        }

		private UnityEngine.AI.NavMeshObstacle _obstacle;


        private void Update()
        {
            if (_doorInAction)
            {
                // The rate is 1 per second, so every swing takes one second whatever the angle. At
                // a deltaTime of 0.02 that is 50 frames.
                progress = Mathf.MoveTowards(progress, 1.0f, Time.deltaTime);
                transform.localRotation = Quaternion.Lerp(startAngle, destAngle, progress);

                // Exact equality is reliable here because MoveTowards returns the target itself
                // once it is within one step.
                if (progress == 1)
                {
                    _doorInAction = false;
                }
            }
        }

        private float progress;

        public virtual void OpenDoor(Vector3 creaturePosition)
        {
            if (_doorInAction)
            {
                return;
            }
			
			if (this._obstacle != null)
			{
				// Carving while open lets navmesh agents path around the door.
				this._obstacle.carving = true;		
			}

            // A positive x difference swings by +_doorOpeningDegree, any other by
            // -_doorOpeningDegree. For example, with 90 degrees, a difference of 0.5 gives +90.
            if ((creaturePosition - _parent.localPosition).x > 0)
            {
                destAngle = Quaternion.Euler(_doorStartAngle + new Vector3(0, _doorOpeningDegree, 0));
                startAngle = Quaternion.Euler(_doorStartAngle);
                _doorInAction = true;
                progress = 0f;
            }
            else
            {
                destAngle = Quaternion.Euler(_doorStartAngle + new Vector3(0, -_doorOpeningDegree, 0));
                startAngle = Quaternion.Euler(_doorStartAngle);
                _doorInAction = true;
                progress = 0f;
            }

            _audioSource.clip = openSound;
            _audioSource.Play();
            IsOpen = true;
            _doorInAction = true;
        }

		public void CloseDoor()
        {
            if (_doorInAction)
            {
                return;
            }
			
			if (this._obstacle != null)
			{
				this._obstacle.carving = false;		
			}

            destAngle = Quaternion.Euler(_doorStartAngle);
            // The close starts from the current rotation, so a door opened either way returns to
            // its start angle.
            startAngle = transform.localRotation;
            _doorInAction = true;
            progress = 0f;

            _audioSource.clip = closeSound;
            _audioSource.Play();
            IsOpen = false;
            _doorInAction = true;
        }
    }
}
