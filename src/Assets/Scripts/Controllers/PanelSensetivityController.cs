/*
 * Shows and hides a panel whose slider edits the camera rotation speed in the injected player
 * config. Showing the panel loads the current speed into the slider, and SensChanged writes a new
 * value back.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Assets.Scripts.Controllers {
    public class PanelSensetivityController : MonoBehaviour
    {
        [Inject] private PlayerConfig _playerConfig;
        public Slider slider;
        public bool IsActive
        {
            get { return gameObject.activeSelf; }
        }

        public void Enable()
        {
            gameObject.SetActive(true);
            slider.value = _playerConfig.CameraRotationSpeed;
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }

        public void SensChanged(float sensVal)
        {
            _playerConfig.CameraRotationSpeed = sensVal;
        }
    }
}
