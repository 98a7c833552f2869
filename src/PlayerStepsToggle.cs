/*
 * Binds a UI Toggle on the same GameObject to the saved player-steps setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStepsToggle : MonoBehaviour
{
    private Toggle _tg;

    /// <summary>
    /// The listener is added only when the Toggle is first found, so it is registered once.
    /// </summary>
    public Toggle tg
    {
        get
        {
            if (_tg == null)
            {
                _tg = GetComponent<Toggle>();
                if (_tg != null)
                {
                    _tg.onValueChanged.AddListener(OnValueChanged);
                }
            }
            return _tg;
        }
    }

    public void OnValueChanged(bool value)
    {
        PlayerStepsFeature.inst.isEnabled = value;
    }

    private void Start()
    {
        // The listener is already attached by the getter, so this value is written straight back
        // to the setting.
        tg.isOn = PlayerStepsFeature.inst.isEnabled;
    }
}
