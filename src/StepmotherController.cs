using System.Collections;
using Config;
using Controllers;
using Controllers.Model;
using Controllers.PatrolPoint;
using Managers;
using Misc;
using Models;
using UnityEngine;
using UnityEngine.AI;
using Zenject;

/// <summary>
/// The stepmother: patrols between points, looks and listens for the player, chases him and kills him.
/// </summary>
public class StepmotherController : CreatureController<Stepmother>
{
    private const string VisibilityKey = "stepmother_visibility";
    private const string KillingKey = "stepmother_killing";
    private const string PatrolKey = "stepmother_patrol";

    [Inject] private StepmotherConfig _stepmotherConfig;
    [Inject] private PatrolPointsManager _patrolPointsManager;
    [Inject] private DetectPlayerManager _detectPlayerManager;
    [Inject] private AnimationController _animationController;
    [Inject] private LastSawPlayerPointController _lastSawPlayerPoint;
    [Inject] private PlayerController _playerController;

    public NavMeshAgent _navMeshAgent;
    public bool canFeel = true;
    /// <summary>
    /// Set by the running kill; her hit animation event calls it.
    /// </summary>
    public AnimationController.PlayerOnHit onHitDelegate;
    public PlaySound playSound;

    [SerializeField] private StMotherSpeach _speach;
    [SerializeField] private StepsImitation _steps;
    [SerializeField] private Transform _startPoint;
    [SerializeField] private EnterenceController _enterance;
    [SerializeField] private float _subtitlesTime = 3f;
    [Range(0, 1)]
    [SerializeField] private float _patrolPhraseChance = 0.5f;

    private float _agentSpeed;
    private Coroutine _patrolRoutine;

    public IDestinationPoint DestinationPoint { get; set; }

    private void Awake()
    {
        _agentSpeed = _navMeshAgent.speed;
        _navMeshAgent.angularSpeed = Model.RotatingSpeed;
    }

    private void Start()
    {
        UpdateDestinationPointAndMoveDelayed();
    }

    private void Update()
    {
        _navMeshAgent.speed = _agentSpeed * Difficulty.Get().motherSpd * _stepmotherConfig.SlowStepmother;
        _navMeshAgent.isStopped = !Model.IsMoving;

        if (!Model.IsMoving || DestinationPoint == null)
        {
            _steps.Stop();
            return;
        }

        _navMeshAgent.SetDestination(DestinationPoint.PointPosition);
        if (Model.WasDetectPlayer)
        {
            _steps.SetRunDelay();
        }
        else
        {
            _steps.SetWalkDelay();
        }

        if (DestinationPoint is HiddenObjectPosition && _navMeshAgent.remainingDistance <= Model.DistanceToKill)
        {
            OnHiddingPlaceReached();
        }
    }

    /// <summary>
    /// Looks for the player each physics step: a sighting sends her to the last-seen point, a sighting within her
    /// catch radius ends in the kill.
    /// </summary>
    private void FixedUpdate()
    {
        _detectPlayerManager.Check();

        if (!Model.IsPlayerDetectingNow)
        {
            return;
        }

        if (Model.IsPlayerCathced)
        {
            _animationController.CatchPlayer();
            return;
        }

        StopPatrolRoutine();
        _lastSawPlayerPoint.MoveToPositionAndNotifyStepmother(_playerController);
        Model.IsMoving = true;
    }

    /// <summary>
    /// Called by her hit animation event.
    /// </summary>
    public void OnHit(int i)
    {
        onHitDelegate?.Invoke(i);
    }

    /// <summary>
    /// Takes the next patrol point, turns its trigger on, waits, then walks there.
    /// </summary>
    public void UpdateDestinationPointAndMoveDelayed()
    {
        StopPatrolRoutine();
        var point = _patrolPointsManager.GetRandomPatrolPoint();
        point.EnableTrigger();
        _patrolRoutine = StartCoroutine(MoveDelayed(point));
    }

    private IEnumerator MoveDelayed(IDestinationPoint point)
    {
        yield return new WaitForSeconds(Model.PatrolPointWaitTime);
        _patrolRoutine = null;
        // Her first walk in a scene with an entrance brings her in through it.
        if (_enterance != null)
        {
            _enterance.OpenEnterance();
            _enterance = null;
        }
        DestinationPoint = point;
        Model.IsMoving = true;

        if (Random.value < _patrolPhraseChance)
        {
            Say(_speach.Patrol, PatrolKey);
        }
    }

    private void StopPatrolRoutine()
    {
        if (_patrolRoutine != null)
        {
            StopCoroutine(_patrolRoutine);
            _patrolRoutine = null;
        }
    }

    public void PrepareToWalkOnLastSawPoint(LastSawPlayerPointController point)
    {
        StopPatrolRoutine();
        DestinationPoint = point;
        Model.IsMoving = true;
    }

    /// <summary>
    /// A noise at position: she goes there through the last-seen point.
    /// </summary>
    public void HearSomeThingAt(Vector3 position)
    {
        if (!enabled)
        {
            return;
        }
        _lastSawPlayerPoint.MoveToPositionAndNotifyStepmother(position);
    }

    /// <summary>
    /// She saw the player get into a hiding place, so she goes to it.
    /// </summary>
    public void ConfirmAboutPlayerHiddingAt(Vector3 position)
    {
        StopPatrolRoutine();
        DestinationPoint = new HiddenObjectPosition(position);
        Model.IsMoving = true;
    }

    private void OnHiddingPlaceReached()
    {
        Model.IsMoving = false;
        var hiddingPlace = _playerController.Model.HiddingPlace;

        if (!_playerController.Active && hiddingPlace != null)
        {
            _animationController.CatchPlayerInHiddingPlace(hiddingPlace);
        }
        else
        {
            UpdateDestinationPointAndMoveDelayed();
        }
    }

    /// <summary>
    /// Ends the wardrobe kill: the player was pulled out in front of her.
    /// </summary>
    public void PrepareToAttack()
    {
        Model.IsMoving = false;
        _animationController.CatchPlayer();
    }

    public bool IsPlayerInViewRadius(float angle)
    {
        return angle <= Model.VisionAngle / 2f;
    }

    public bool AtFeelDistance(float distance)
    {
        return canFeel && distance <= Model.DistanceToKill;
    }

    public void SetSpeachCut(float volume)
    {
        _speach.SetVolumeByBarier(volume);
    }

    public void SetStepsVolume(float volume)
    {
        _steps.playSound.source.volume = volume;
    }

    public void SayVisibilityPhrase()
    {
        Say(_speach.Visibility, VisibilityKey);
    }

    public void SayKillingPhrase()
    {
        Say(_speach.Killing, KillingKey);
    }

    private void Say(System.Action speach, string subtitlesKey)
    {
        speach();
        SubtitlesManager.ShowRandom(subtitlesKey);
        CancelInvoke(nameof(EraseSubtitles));
        Invoke(nameof(EraseSubtitles), _subtitlesTime);
    }

    private void EraseSubtitles()
    {
        SubtitlesManager.EraseText();
    }

    public void LookTo(Vector3 position)
    {
        var direction = position - transform.position;
        direction.y = 0;
        if (direction != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(direction);
        }
    }

    public void StopStepsSound()
    {
        _steps.Stop();
    }

    /// <summary>
    /// Back at her start point, standing, with no path.
    /// </summary>
    public void PutToStartPos()
    {
        StopPatrolRoutine();
        Model.IsMoving = false;
        Model.IsPlayerDetectingNow = false;
        Model.WasDetectPlayer = false;
        _navMeshAgent.ResetPath();
        transform.position = _startPoint.position;
        transform.rotation = _startPoint.rotation;
        StopStepsSound();
    }

    /// <summary>
    /// Play goes on after a respawn: she can feel the player again and patrols.
    /// </summary>
    public void Enterrogate()
    {
        canFeel = true;
        UpdateDestinationPointAndMoveDelayed();
    }
}
