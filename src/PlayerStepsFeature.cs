/*
 * Lazily created singleton holding the player-steps setting, which is saved in PlayerPrefs.
 */
using UnityEngine;

public class PlayerStepsFeature
{
    private static PlayerStepsFeature _inst;

    private const string prefName = "PlayerStepsFeature";

    /// <summary>
    /// Cached as an int: -1 not yet loaded, 1 on, 0 off. The first read loads it, defaulting to on.
    /// </summary>
    private int _isEnabled = -1;
	
    public static PlayerStepsFeature inst
    {
        get
        {
            if (_inst == null) {
                _inst = new PlayerStepsFeature();
            }
            return _inst;
        }
    }

    private PlayerStepsFeature() { }

    public bool isEnabled
    {
        get
        {
            if (_isEnabled == -1)
            {
                _isEnabled = PlayerPrefs.GetInt(prefName, 1);
            }
            return _isEnabled == 1;
        }
        // Updates the cache and PlayerPrefs together.
        set
        {
            _isEnabled = value ? 1 : 0;
            PlayerPrefs.SetInt(prefName, _isEnabled);
        }
    }
}
