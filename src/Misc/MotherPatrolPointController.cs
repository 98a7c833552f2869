/*
 * On awake, runs the base setup and then adds this point to the injected patrol manager's list.
 */
using Controllers.PatrolPoint;
using Managers;
using UnityEngine;
using Zenject;

namespace Misc
{
    public class MotherPatrolPointController : PatrolPointController
    {
        [Inject] private PatrolPointsManager _patrolPointsManager;
        protected override void OnAwake()
        {
            base.OnAwake();
            _patrolPointsManager.AddPoint(this);
        }
    }
}
