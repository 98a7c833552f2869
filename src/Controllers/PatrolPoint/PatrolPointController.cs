/*
 * The base patrol point. It gets its BoxCollider in Awake and disables the trigger at once. When a
 * collider with the stepmother's tag enters while this point is her destination, OnPointEnter
 * stops her and asks for the next destination after a delay. The trigger stays on only if she
 * picks a different point.
 */
namespace Controllers.PatrolPoint
{
    using Managers;
    using Misc;
    using UnityEngine;
    using Zenject;

    public abstract class PatrolPointController : MonoBehaviour, IDestinationPoint
    {
        [SerializeField]
        public Location Location;
        [Inject]
        protected StepmotherController _stepmotherController;
        
        private Collider _pointTrigger;

        private bool _motherIn;

        public bool IsTriggerEnabled
        {
            // Subclasses use the collider's enabled state as the point's "active" flag.
            get => _pointTrigger.enabled;
        }
        
        public Vector3 PointPosition
        {
            get
            {
                return transform.position;
            }
            set
            {
                transform.position = value;
            }
        }

        private void Awake()
        {
            // Awake calls the virtual OnAwake, so subclasses can extend the setup. An override
            // that skips base.OnAwake leaves _pointTrigger null.
            OnAwake();
        }

        protected virtual void OnAwake()
        {
            _pointTrigger = GetComponent<BoxCollider>();
            DisableTrigger();
        }

        public void DisableTrigger()
        {
            _pointTrigger.enabled = false;
        }

        public void EnableTrigger()
        {
            _pointTrigger.enabled = true;
        }

        private void OnTriggerEnter(Collider other)
        {
            // The check compares tags, not objects, so any collider sharing the stepmother's tag
            // passes while this is her destination.
            if (_stepmotherController.DestinationPoint.Equals(this) &&
                _stepmotherController.CompareTag(other.tag))
            {
                OnPointEnter(other);
            }
        }

        protected virtual void OnPointEnter(Collider other)
        {
            _motherIn = true;
            // Setting IsMoving to false raises the model's StopMoving event.
            _stepmotherController.Model.IsMoving = false;
            _stepmotherController.UpdateDestinationPointAndMoveDelayed();

            // After the update, the trigger is disabled only if she is still headed here.
            if (_stepmotherController.DestinationPoint == this)
            {
                DisableTrigger();
            }
        }
    }
}
