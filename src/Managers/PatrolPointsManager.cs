/*
 * Holds the stepmother's patrol points and picks the next one in one of three ways: at random
 * avoiding the previous pick, at random outside one location, or the nearest point within one
 * location. Points register through AddPoint as they wake. The random pickers record their choice
 * in _lastPatrolPoint so that the next random pick skips it.
 */
using System.Collections.Generic;
using System.Linq;
using Boo.Lang.Runtime;
using Misc;
using UnityEngine;

namespace Managers
{
    public class PatrolPointsManager
    {
        private List<MotherPatrolPointController> _patrolPoints = new List<MotherPatrolPointController>();
        private MotherPatrolPointController _lastPlayerSawPoint;
        private MotherPatrolPointController _lastPatrolPoint;

        public void AddPoint(MotherPatrolPointController point)
        {
            // The point with this name is kept out of the list, so neither the random nor the
            // nearest picks return it.
            if ("LastPlayerSawPoint" == point.name)
            {
                Debug.LogWarning(_lastPlayerSawPoint == point);
                return;
            }

            _patrolPoints.Add(point);
        }
        
        public List<MotherPatrolPointController> GetAllPatrolPoints()
        {
            return _patrolPoints;
        }

        public MotherPatrolPointController GetRandomPatrolPoint()
        {
            // At least two points are needed so that one remains after the previous pick is
            // excluded.
            if (_patrolPoints.Count < 2)
            {
                throw new RuntimeException("You have less than 2 mother patrol points");
            }

            return _lastPatrolPoint = GetRandomPoint();
        }

        private MotherPatrolPointController GetRandomPoint()
        {
            var randomPointIndex = Random.Range(0, _patrolPoints.Count - 1);
            // The previous pick is filtered out before indexing, so the same point is not returned
            // twice in a row.
            var randomPoint = _patrolPoints.Where(x => x != _lastPatrolPoint).ElementAt(randomPointIndex);
            return _lastPatrolPoint = randomPoint;
        }

        public MotherPatrolPointController GetRandomPatrolPointExcept(Location exceptLocation)
        {
            var filteredPoints = _patrolPoints.Where(x =>
                x != _lastPatrolPoint && x.Location != exceptLocation).ToList();
            // At least one point must remain after both filters; with none, indexing the empty
            // list throws.
            var randomPointIndex = Random.Range(0, filteredPoints.Count);

            var pointController = filteredPoints[randomPointIndex];

            return _lastPatrolPoint = pointController;
        }

        /// <summary>
        /// Returns null when no point has the given location. Example: matches at distances 3 and
        /// 1.5 give the point at 1.5.
        /// </summary>
        public MotherPatrolPointController GetNearestPatrollPoint(Location atLocation, Vector3 position)
        {
            MotherPatrolPointController shortestDistancePoint = null;


            var shortestDistance = 0f;
            foreach (var point in GetAllPatrolPoints())
            {
                if (point.Location == atLocation)
                {
                    var distance = (point.PointPosition - position).magnitude;

                    // A shortest distance of 0 marks "nothing chosen yet". A point at exactly zero
                    // distance therefore gets replaced by the next match.
                    if (shortestDistance == 0 || distance < shortestDistance)
                    {
                        shortestDistancePoint = point;
                        shortestDistance = distance;
                    }
                }
            }

            return shortestDistancePoint;
        }
    }
}
