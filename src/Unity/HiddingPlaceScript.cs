namespace Unity
{
    using Managers;
    using UnityEngine;
    using Zenject;

    /// <summary>
    /// A hiding spot in a wardrobe or under a bed; its parent is tagged Wardrobe or Bed. Its trigger
    /// area offers the hide button, and hiding switches to the spot's camera.
    /// </summary>
    public class HiddingPlaceScript : MonoBehaviour
    {
        [Inject] private PlayerController _playerController;
        [Inject] private ButtonManager _buttonManager;

        [SerializeField] private Camera _camera;
        [SerializeField] private Transform _point;
        [SerializeField] private Transform _playerDeadPlace;
        [SerializeField] private Transform _motherKillPlayerPlace;

        public Vector3 PointPosition { get { return _point.position; } }
        public Transform PlayerDeadPlace { get { return _playerDeadPlace; } }
        public Transform MotherKillPlayerPlace { get { return _motherKillPlayerPlace; } }

        /// <summary>
        /// Runs each physics step after PlayerController has hidden the temporary buttons, so the
        /// hide button comes back while the player stays in the area.
        /// </summary>
        private void OnTriggerStay(Collider other)
        {
            if (other.gameObject != _playerController.gameObject)
                return;
            _playerController.Model.HiddingPlace = this;
            _buttonManager.Enable(typeof(HidePlayerBtn));
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.gameObject != _playerController.gameObject)
                return;
            if (_playerController.Model.HiddingPlace == this)
                _playerController.Model.HiddingPlace = null;
            _buttonManager.Disable(typeof(HidePlayerBtn));
        }

        public void GetIn()
        {
            JackUtils.ControllEnabled(_camera, true, _camera.gameObject);
            InGameUi.inst.hidenCamController.CurrentCamera = _camera;
            JackUtils.ControllActive(InGameUi.inst.hidenCamController.gameObject, true);
        }

        public void GetOut()
        {
            JackUtils.ControllActive(InGameUi.inst.hidenCamController.gameObject, false);
            JackUtils.ControllEnabled(_camera, false, _camera.gameObject);
        }
    }
}
