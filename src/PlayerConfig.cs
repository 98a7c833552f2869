/*
 * Asset holding the player's movement, gravity, pickup and camera settings. Only the camera
 * rotation speed is saved in PlayerPrefs. Its first read loads the saved value, or the default if
 * none is stored, and later reads return the cached value. ResetPrefs deletes every saved pref and
 * marks the cache as empty.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerConfig", menuName = "Config/Player config")]
public class PlayerConfig : ScriptableObject
{
    [Range(1.0f, 5.0f)]
    public float PickUpDistance;

    public float PlayerWalkSpeed;
    public float PlayerCrouchSpeed;
    public float CrouchingPlayerHeightMultiplier;

    [Range(0.01f, 0.1f)]
    public float CameraReturnSpeed;

    /// <summary>
    /// The value -1 means "not loaded yet". It is never written to prefs, but a speed set to
    /// exactly -1 would be reloaded on the next read.
    /// </summary>
    private float _cameraRotationSpeed = -1f;
    public float defCameraRotationSpeed = 5.5f;
    public float CameraRotationSpeed
    {
        get
        {
            if (_cameraRotationSpeed == -1f)
            {
                _cameraRotationSpeed = PlayerPrefs.GetFloat("CameraRotationSpeed", defCameraRotationSpeed);
            }
            return _cameraRotationSpeed;
        }
        set
        {
            // Setting the value it already has skips the PlayerPrefs write.
            if (value == _cameraRotationSpeed) return;
            _cameraRotationSpeed = value;
            PlayerPrefs.SetFloat("CameraRotationSpeed", _cameraRotationSpeed);
        }
    }

    public float Gravity;
    public float GroundDistance;
    public float StairsSlowMoveMultiplier;

    public CameraViev cameraViev;
    [Serializable]
    public struct CameraViev
    {
        [Range(0, 90)]
        [SerializeField] private float _verticalMaxUp;
        [Range(0, 90)]
        [SerializeField] private float _verticalMaxDown;

        /// <summary>
        /// The upper limit is returned as an angle counted back from 360, e.g. 30 degrees up gives
        /// 330, while the downward limit is returned as is.
        /// </summary>
        public float GetVerticalMaxUp { get { return 360 - _verticalMaxUp; } }
        public float GetVerticalMaxDown { get { return _verticalMaxDown; } }

    }

    [ContextMenu("ResetPrefs()")]
    public void ResetPrefs()
    {
        Debug.Log("ResetPrefs()");

        // DeleteAll wipes every PlayerPrefs key in the game, not only the camera speed. Resetting
        // the cache makes the next read fall back to the default.
        PlayerPrefs.DeleteAll();

        _cameraRotationSpeed = -1f;
    }
}
