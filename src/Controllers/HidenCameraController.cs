/*
 * A drag area that starts inactive. Once enabled, horizontal drags rotate CurrentCamera, which
 * must be assigned before the first drag.
 */
namespace Controllers
{
    using Managers;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using Zenject;

    public class HidenCameraController : MonoBehaviour, IDragHandler
    {
        [Inject] private PlayerConfig _playerConfig;
        
        public Camera CurrentCamera { get; set; }
        private float _rotateHorizontal { get; set; }

        private void Awake()
        {
            gameObject.SetActive(false);
        }

        public void OnDrag(PointerEventData eventData)
        {
            // Example: a delta.x of 10 px, a speed of 30 and a deltaTime of 0.02 give 6 degrees.
            // Rotate with an axis and an angle turns around the camera's local up axis.
            _rotateHorizontal = eventData.delta.x * _playerConfig.CameraRotationSpeed * Time.deltaTime;
            CurrentCamera.transform.Rotate(Vector3.up, _rotateHorizontal);
        }
    }
}
