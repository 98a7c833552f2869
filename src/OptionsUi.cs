/*
 * Options panel that edits camera rotation speed in the injected PlayerConfig through a slider;
 * when inGame is set, it pauses time while shown.
 */
using Config;
using Controllers;
using Managers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

public class OptionsUi : ViewItemBehaviour {
	[Inject] private PlayerConfig _playerConfig;
	public Slider slider;
	public bool inGame;

	private void Start()
	{
		// The slider starts at the stored speed, and SensChanged writes each change back.
		slider.value = _playerConfig.CameraRotationSpeed;
	}

	public override void OnShow() {
		if (inGame) {
			Time.timeScale = 0;
		}
	}

	public override void OnHide() {
		if (inGame) {
			Time.timeScale = 1;
		}
	}

	public void SensChanged(float sensVal) {
		_playerConfig.CameraRotationSpeed = sensVal;
	}
}
