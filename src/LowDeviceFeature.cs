using UnityEngine;

/// <summary>
/// Lazy singleton that caches the low-end device setting stored in PlayerPrefs (off by default).
/// </summary>
public class LowDeviceFeature
{
	private static LowDeviceFeature _inst;

	private const string prefName = "LowDeviceFeature";

	/// <summary>
	/// -1 means not yet read; after the first read it holds 0 or 1.
	/// </summary>
	private int _value = -1;

	public static LowDeviceFeature inst
	{
		get
		{
			if (_inst == null)
			{
				_inst = new LowDeviceFeature();
			}
			return _inst;
		}
	}

	private LowDeviceFeature() { }

	public bool value
	{
		get
		{
			if (_value == -1)
			{
				_value = PlayerPrefs.GetInt(prefName, 0);
			}
			return _value == 1;
		}
		set
		{
			_value = value ? 1 : 0;
			PlayerPrefs.SetInt(prefName, _value);
		}
	}
}
