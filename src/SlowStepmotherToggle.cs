using Config;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Toggle that sets StepmotherConfig.SlowStepmother to 0.25 when checked and to 1 when unchecked.
/// </summary>
public class SlowStepmotherToggle : MonoBehaviour {

	[Inject]
	private StepmotherConfig _stepmotherConfig;

	private float origStartSpd;
	private float origPlInVisSpd;

	private Toggle _toggle;
	private Toggle toggle
	{
		get
		{
			if (_toggle == null)
			{
				_toggle = GetComponent<Toggle>();
			}
			return _toggle;
		}
	}

	public void Checked(bool isLow) {
		Debug.Log("isLow " + isLow.ToString());
		if (isLow) {
			_stepmotherConfig.SlowStepmother = 0.25f;
		}
		else {
			_stepmotherConfig.SlowStepmother = 1;
		}
	}

	private void OnEnable() {
		// Shows checked for any value other than exactly 1, which keeps the toggle matched to the
		// config on each enable.
		toggle.isOn = _stepmotherConfig.SlowStepmother != 1;
	}
}
