/*
 * Runs the first-person player. Each frame it checks the ground, then applies joystick movement,
 * gravity and step sounds. Each physics step, raycasts find the item or action object under the
 * camera and the door in front. They record those as the current targets and turn the matching UI
 * buttons on or off. PickUpItem, Interact and ThrowItem act on those targets. SetWalkingMode
 * changes speed and body height, and Hide/UnHide toggle the player's Active flag around a hiding
 * place.
 */
using UnityEngine;
using Zenject;
using Controllers;
using Controllers.Model;
using Managers;
using Unity.ActionObjects;
using Misc;
using Unity;

/// <summary>
/// Main controll player script
/// </summary>
/// 
public class PlayerController : CreatureController<Controllers.Model.Player>
{
    [Inject] ButtonManager _buttonManager;
    [Inject] PlayerConfig _playerConfig;
    [SerializeField] LayerMask _ground;
    [SerializeField] Transform _groundChecker;
    [SerializeField] LayerMask _detectingLayerForPlayer;
    [SerializeField] HandsController _playerHands;
    [SerializeField] Transform _playerStartPosition;

    private CharacterController _controller;

    // Moving
    private Vector3 _velocity;
    private float _speed;
    private bool _isGrounded = true;
    private bool _isOnStairs;

    /// <summary>
    /// Set by DetectingRay and cleared by HideButtonsAndRing. PickUpItem and Interact read these
    /// two fields.
    /// </summary>
    private ItemController _item;
    private ActionObject _actionObject;

    //Steps
    private StepsImitation _steps;

    private MovingController _joystickMove => InGameUi.inst.movingController;

    public Camera[] cams;

    public Vector3 GroundCheckerPosition
    {
        get
        {
            return _groundChecker.position;
        }
    }

    public PlayerWalkingMode WalkingMode { get; set; }

    private void Awake()
    {
        // Other scripts find the player by this tag, so a missing tag stops setup with an
        // exception.
        if (!CompareTag("Player"))
        {
            throw new Boo.Lang.Runtime.RuntimeException("Player should have this tag: 'Player'");
        }

        // The player is moved to the start point only on a fresh game and only if one is assigned.
        // Otherwise the position from the scene is kept.
        if (GlobalVariables.GameJustStarted)
        {
            if (_playerStartPosition == null)
                return;

            transform.position = _playerStartPosition.position;
            transform.localRotation = _playerStartPosition.localRotation;
        }
    }
    void Start()
    {
        _steps = GetComponent<StepsImitation>();

        _controller = GetComponent<CharacterController>();

        _speed = _playerConfig.PlayerWalkSpeed;
    }

    void Update()
    {
        // The ground check runs even after the game has ended, but movement does not.
        GroundedPlayer();
        if (GlobalVariables.GameEnded)
            return;
        MovePlayer();
    }

    private void FixedUpdate()
    {
        DetectingRay();
        HandleDoors();
    }

    public void Hide(bool isMotherSeePlayer)
    {
        // The player counts as hidden only if the mother did not see them get in.
        Model.IsHidden = !isMotherSeePlayer;
        Model.HiddingPlace?.GetIn();
        Active = false;
    }

    public void UnHide()
    {
        Model.IsHidden= false;
        Model.HiddingPlace?.GetOut();
        Active = true;
    }

    void HandleDoors()
    {
        Debug.DrawRay(_viewPoint.position, transform.forward.normalized, Color.blue);
        // A 1-unit ray goes straight ahead of the body. A miss or a hit on something that is not a
        // door leaves the door button as it was.
        if (Physics.Raycast(_viewPoint.transform.position, transform.forward.normalized, out RaycastHit hit, 1))
        {
            if (hit.collider.tag != "Door")return;
            var door = hit.collider.GetComponent<DoorScript>();
            // An object tagged Door that has no DoorScript hides the button instead.
            if(!door) {_buttonManager.Disable(typeof(DoorBtn));return;}
            _buttonManager.Enable(typeof(DoorBtn));
            (_buttonManager.Get(typeof(DoorBtn)) as DoorBtn)._door = door;
        }
    }

    public void PickUpItem()
    {
        // Works only when something can be picked up and the hands are empty.
        if (_item != null && !_playerHands.HasItem)
            _playerHands.PickUpItem(_item);
    }

    /// <summary>
    /// Returns whether there was an action object to interact with.
    /// </summary>
    public bool Interact()
    {
        if (_actionObject != null)
        {
            _actionObject.Interact();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void ThrowItem()
    {
        if (_playerHands.HasItem)
            _playerHands.ThrowItem();
    }

    public void SetWalkingMode(PlayerWalkingMode mode)
    {
        // Returning early keeps the scale from being multiplied twice in the same mode.
        if (mode == WalkingMode) return;

        WalkingMode = mode;

        Vector3 playerScale = transform.localScale;
        Vector3 handsScale = _playerHands.transform.localScale;

        switch (mode)
        {
            case PlayerWalkingMode.Walk:
                _speed = _playerConfig.PlayerWalkSpeed;
                // Hands are scaled the opposite way so their size in the world stays the same.
                // With a multiplier of 2, crouching halves the body's y scale and doubles the
                // hands' y scale, and walking undoes both.
                playerScale.y *= _playerConfig.CrouchingPlayerHeightMultiplier;
                handsScale.y /= _playerConfig.CrouchingPlayerHeightMultiplier;
                break;

            case PlayerWalkingMode.Crouch:
                _speed = _playerConfig.PlayerCrouchSpeed;
                playerScale.y /= _playerConfig.CrouchingPlayerHeightMultiplier;
                handsScale.y *= _playerConfig.CrouchingPlayerHeightMultiplier;
                break;
        }

        transform.localScale = playerScale;
        _playerHands.transform.localScale = handsScale;
    }

    private void DetectingRay()
    {
        // The ray starts at the main camera, reaches only PickUpDistance and hits only the
        // detecting layers.
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out RaycastHit hit, _playerConfig.PickUpDistance, _detectingLayerForPlayer))
        {
            CommonItemController itemController = hit.collider.GetComponent<CommonItemController>();
            if (itemController != null)
            {
                InGameUi.inst.informingRing.Show(); 
                // Execute lets the target show its own button, e.g. the nightstand enables the
                // action button.
                itemController.Execute();
                _item = itemController as ItemController;
                _actionObject = itemController as ActionObject;

                if (_item == null)
                    _buttonManager.Disable(typeof(PickUpBtn));

                // The action button stays while the hands hold something, since it also throws.
                if (_actionObject == null && !_playerHands.HasItem)
                    _buttonManager.Disable(typeof(Unity.ActionObjects.ActionBtn));

                if (_actionObject != null)
                {
                    // Locks that are already open and objects that have already fallen count as if
                    // nothing were targeted.
                    var lockController = _actionObject as LockController;
                    if (lockController != null && lockController._isOpen)
                    {
                        HideButtonsAndRing();
                    }
                    var fallsObject = _actionObject as AnimFallObject;
                    if (fallsObject != null && fallsObject.isDropped)
                    {
                        HideButtonsAndRing();
                    }
                }
            }
            else
            {
                HideButtonsAndRing();
            }
        }
        else
        {
            HideButtonsAndRing();
        }
        var actionBtn = (ActionBtn)_buttonManager.Get(typeof(ActionBtn));
        // The icon shows "use" while an action object is targeted and "throw" otherwise.
        if(_actionObject != null){actionBtn.SetIcon(actionBtn.useAction);} else {actionBtn.SetIcon(actionBtn.throwAction);}
    }

    /// <summary>
    /// Hiding ButtonsPos and RayIcon if Ray hasnt collision (in fixed update)
    /// </summary>
    private void HideButtonsAndRing()
    {
        _actionObject = null;
        _item = null;
        InGameUi.inst.informingRing.Hide();
        // After the game ends, the buttons are left as they are.
        if (!GlobalVariables.GameEnded)
        {
            if (_playerHands.HasItem == true)
            {
                _buttonManager.Get(typeof(DropBtn)).Enable();
                // While holding an item, the drop and action buttons stay visible and the rest are
                // hidden.
                _buttonManager.HideAllTempExcept(new System.Type[] { typeof(DropBtn), typeof(ActionBtn) });
            }
            else
            {
                _buttonManager.HideAllTemp();
            }
        }
    }

    private void MovePlayer()
    {
        Vector3 joystickMove = new Vector3(_joystickMove.GetHorizontal(), 0, _joystickMove.GetVertical());
        // Joystick input is flipped, then turned from the player's local space into world space,
        // so it moves relative to where the player faces.
        joystickMove = transform.TransformDirection(-joystickMove);
        if (_isOnStairs)
            joystickMove /= _playerConfig.StairsSlowMoveMultiplier;

        _controller.Move(joystickMove * Time.deltaTime * _speed);
        // Gravity is added to the vertical velocity each frame. GroundedPlayer sets it to zero
        // once the player is grounded and moving down, so it does not keep growing while standing.
        _velocity.y += _playerConfig.Gravity * Time.deltaTime;
        _controller.Move(_velocity * Time.deltaTime);

        //steps imitator
        if(PlayerStepsFeature.inst.isEnabled)
        {
            // Walk mode uses the run step interval and crouch mode the walk interval. With no
            // input, or with the feature off, the steps stop.
            if (joystickMove.sqrMagnitude > 0 && !GlobalVariables.GameEnded) // if player is walking
                if (WalkingMode == PlayerWalkingMode.Walk)
                {
                    _steps.SetRunDelay();
                }
                else
                {
                    _steps.SetWalkDelay();
                }
            else
            {
                _steps.Stop();
            }
        }
        else
        {
            _steps.Stop();
        }
    }

    public void StopStepsSound()
    {
        _steps.Stop();
    }

    private void GroundedPlayer()
    {
        // Trigger colliders are ignored, so only solid ground on the _ground layers counts.
        _isGrounded = Physics.CheckSphere(_groundChecker.position, _playerConfig.GroundDistance, _ground, QueryTriggerInteraction.Ignore);

        if (_isGrounded && _velocity.y < 0)
            _velocity.y = 0;
    }

    private void OnTriggerStay(Collider other)
    {

        // Set on every physics step while inside the stairs trigger and cleared on exit.
        if (other.CompareTag("Stairs"))
            _isOnStairs = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Stairs"))
            _isOnStairs = false;
    }

    public void SetPlayerCamEnable(bool value)
    {
        foreach (Camera cam in cams)
        {
            JackUtils.ControllEnabled(cam, value, null);
        }
    }

}
