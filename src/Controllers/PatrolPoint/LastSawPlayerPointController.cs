/*
 * A movable patrol point that marks where the stepmother last saw or heard the player. Each frame
 * it takes on the player's Location. When the player is seen, it moves to his ground position and
 * becomes her destination. When she arrives with the "was detected" flag still set, the point
 * moves again, this time onto the nearest regular patrol point on the same Location, and sends her
 * there. Otherwise it behaves like a normal patrol point.
 */
namespace Controllers.PatrolPoint
{
    using Managers;
    using Misc;
    using UnityEngine;
    using Zenject;

    public class LastSawPlayerPointController : PatrolPointController
    {
        [Inject] private PatrolPointsManager _patrolPointsManager;
        [Inject] private PlayerController _playerController;
        
        private void Update()
        {
            // The Location follows the player's current floor, not the floor where the point was
            // placed.
            Location = _playerController.Location;
        }

        /// <summary>
        /// The visibility phrase is spoken only when the trigger is still disabled, that is, once
        /// per activation. Later sightings only move the point and refresh her destination and
        /// detection flags.
        /// </summary>
        public void MoveToPositionAndNotifyStepmother(PlayerController playerController)
        {
            if (!IsTriggerEnabled)
            {
                EnableTrigger();
                _stepmotherController.SayVisibilityPhrase();
            }

            PointPosition = playerController.GroundCheckerPosition;
            _stepmotherController.DestinationPoint = this;
            _stepmotherController.Model.WasDetectPlayer = true;
            _stepmotherController.Model.IsPlayerDetectingNow = true;
        }
        
        public void MoveToPositionAndNotifyStepmother(Vector3 position)
        {
            // A position with any component equal to positive infinity is ignored and nothing
            // changes.
            if (position.x == float.PositiveInfinity || position.y == float.PositiveInfinity ||
                position.z == float.PositiveInfinity)
            {
                return;
            }
            
            if (!IsTriggerEnabled)
            {
                EnableTrigger();
            }

            PointPosition = position;
            // Unlike the overload that takes a PlayerController, this leaves the detection flags
            // alone and hands the point to PrepareToWalkOnLastSawPoint.
            _stepmotherController.PrepareToWalkOnLastSawPoint(this);
        }

        /// <summary>
        /// Picks the patrol point nearest to this point on the same Location. A distance of 0 also
        /// acts as "none chosen yet". If no point shares the Location, she patrols on as usual.
        /// </summary>
        public void CalculateClosestPatrolPointAndNotifyStepmother()
        {
            MotherPatrolPointController selectedPoint = null;
            var selectedDistance = 0f;
            
            foreach (var patrolPoint in _patrolPointsManager.GetAllPatrolPoints())
            {
                if (patrolPoint.Location == Location)
                {
                    var currentDistance = (patrolPoint.PointPosition - PointPosition).magnitude;

                    // Example: points at distances 3 then 5 select 3, because 5 is not smaller. A
                    // point at exactly distance 0 is treated as nothing chosen, so the next point
                    // replaces it.
                    if (selectedDistance == 0 || currentDistance < selectedDistance)
                    {
                        selectedPoint = patrolPoint;
                        selectedDistance = currentDistance;
                    }
                }
            }

            if (selectedPoint == null)
            {
                _stepmotherController.UpdateDestinationPointAndMoveDelayed();
                return;
            }
            
            // This point is moved onto the chosen patrol point, so she walks to the nearest patrol
            // point through this marker.
            MoveToPositionAndNotifyStepmother(selectedPoint.PointPosition);
        }

        private void OnTriggerEnter(Collider other)
        {
            if (_stepmotherController.DestinationPoint.Equals(this) &&
                _stepmotherController.CompareTag(other.tag))
            {
                // The flag is cleared after redirecting, so her next arrival at this point takes
                // the normal patrol-point path.
                if (_stepmotherController.Model.WasDetectPlayer)
                {
                    Debug.Log("WasCalc");
                    CalculateClosestPatrolPointAndNotifyStepmother();
                    _stepmotherController.Model.WasDetectPlayer = false;
                }
                else
                {
                    Debug.Log("WasOnPointEnter");
                    base.OnPointEnter(other);
                }
            }
        }
    }
}
