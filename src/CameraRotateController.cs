using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

/// <summary>
/// Turns the player around world up and tilts the camera while the player drags. The tilt stays
/// within PlayerConfig.cameraViev.
/// </summary>
public class CameraRotateController : MonoBehaviour, IDragHandler
{
    [Inject] private PlayerConfig _playerConfig;
    [Inject] private PlayerController _playerController;
    [SerializeField] private Transform _camera;

    public void OnDrag(PointerEventData eventData)
    {
        float speed = _playerConfig.CameraRotationSpeed * Time.deltaTime;
        _playerController.transform.Rotate(Vector3.up, eventData.delta.x * speed);

        // Euler X wraps below 0 to near 360 when looking up, so it is unwrapped before clamping.
        Vector3 angles = _camera.localEulerAngles;
        if (angles.x > 180)
            angles.x -= 360;
        angles.x = Mathf.Clamp(angles.x - eventData.delta.y * speed,
            _playerConfig.cameraViev.GetVerticalMaxUp - 360, _playerConfig.cameraViev.GetVerticalMaxDown);
        _camera.localEulerAngles = angles;
    }
}
