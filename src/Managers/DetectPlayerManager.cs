/*
 * Decides, on each check, whether the stepmother detects the player and how loud her speech and
 * steps sound. It casts a ray from her view point toward the player's view point, and the player
 * counts as in line only when the ray's first hit is the player object. Detection comes either
 * from feel range or from the view angle while the player isn't hidden, and the result goes into
 * the stepmother model's IsPlayerDetectingNow flag. Tick does nothing, so detection runs only when
 * Check is called.
 */
using Boo.Lang.Runtime;
using Controllers;
using Controllers.PatrolPoint;
using Misc;
using UnityEngine;
using Zenject;

namespace Managers
{
    public class DetectPlayerManager : ITickable
    {
        private readonly StepmotherController _stepmotherController;
        private readonly PlayerController _playerController;

        [Inject] private AnimationController _animationController;
        [Inject] private LastSawPlayerPointController _lastSawPlayerPoint;

        private Vector3 StepmotherPointPosititon => _stepmotherController.ViewPoint.position;
        private Vector3 PlayerPointPosititon => _playerController.ViewPoint.position;


        [Inject]
        public DetectPlayerManager(StepmotherController stepmotherController, PlayerController playerController)
        {
            _stepmotherController = stepmotherController;
            _playerController = playerController;
        }


        public void Tick()
        {
        }

        public void Check()
        {
            var stepmotherToPlayerVector = StepmotherToPlayerVector();
            Debug.DrawRay(StepmotherPointPosititon, stepmotherToPlayerVector,
                _stepmotherController.Model.IsPlayerDetectingNow ? Color.magenta : Color.green);
            var currentViewingAngle = Vector3.Angle(stepmotherToPlayerVector, _stepmotherController.ViewPoint.forward);
            var hit = GetRaycastHit(stepmotherToPlayerVector);

            // More than one unit of height difference counts as a separate level. Example: view
            // points at heights 2.5 and 1.0 give y = -1.5, so downDist is true.
            bool downDist = stepmotherToPlayerVector.y < -1f;
            bool upperDist = stepmotherToPlayerVector.y > 1f;

            if (downDist || upperDist)
            {
                if (IsPlayerHitted(hit))
                {
                    _stepmotherController.SetSpeachCut(1f);
                    _stepmotherController.SetStepsVolume(1f);
                }
                else
                {
                    // With the player on another level and the line blocked, speech is cut to
                    // 0.07. Steps drop to 0.5 only when the player is above; otherwise the step
                    // volume keeps its last value.
                    _stepmotherController.SetSpeachCut(0.07f);
                    if (upperDist)
                    {
                        _stepmotherController.SetStepsVolume(0.5f);
                    }
                }
            }
            else
            {
                _stepmotherController.SetSpeachCut(1f);
                _stepmotherController.SetStepsVolume(1f);
            }

            IsPlayerHitted(hit);
            // Feel range wins over sight: within feel distance an active player with a clear line
            // is detected even outside the view angle or while hidden.
            if (IsStepMotherFeelPlayer(ref stepmotherToPlayerVector, ref hit))
            {
                _stepmotherController.Model.IsPlayerDetectingNow = true;
            }
            else if (_stepmotherController.IsPlayerInViewRadius(currentViewingAngle))
            {
                if (IsPlayerHitted(hit) && !_playerController.Model.IsHidden)
                {
                    _stepmotherController.Model.IsPlayerDetectingNow = true;
                }
                else
                {
                    _stepmotherController.Model.IsPlayerDetectingNow = false;
                }
            }
            else
            {
                _stepmotherController.Model.IsPlayerDetectingNow = false;
            }
        }

        private bool IsStepMotherFeelPlayer(ref Vector3 dist, ref RaycastHit hit)
        {
            return _stepmotherController.AtFeelDistance(dist.magnitude) && _playerController.Active && IsPlayerHitted(hit);
        }

        private bool IsPlayerHitted(RaycastHit hit)
        {
            // Compares the hit collider's object with the player's object exactly, so a hit on any
            // other object blocks detection.
            return hit.collider.gameObject == _playerController.gameObject;
        }

        private RaycastHit GetRaycastHit(Vector3 stepmotherToPlayerVector)
        {
            RaycastHit hit;

            // A ray that hits nothing throws, so Check expects the player to have a collider on
            // the ray's path.
            if (!Physics.Raycast(StepmotherPointPosititon, stepmotherToPlayerVector, out hit))
            {
                throw new RuntimeException("Player should be alwayes hitted by raycast, if there no objects on raycast path");
            }

            return hit;
        }

        private Vector3 StepmotherToPlayerVector() => PlayerPointPosititon - StepmotherPointPosititon;
    }
}
