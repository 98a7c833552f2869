using UnityEngine;

/// <summary>
/// Sets active and enabled states only when they differ; null objects are skipped.
/// </summary>
public static class JackUtils
{
	public static void ControllActive(GameObject obj, bool value)
	{
		if (obj != null && obj.activeSelf != value)
		{
			obj.SetActive(value);
		}
	}

	/// <summary>
	/// The holder, when given, is set active or inactive along with the behaviour.
	/// </summary>
	public static void ControllEnabled(Behaviour behaviour, bool value, GameObject holder = null)
	{
		if (behaviour != null && behaviour.enabled != value)
		{
			behaviour.enabled = value;
		}
		ControllActive(holder, value);
	}
}
