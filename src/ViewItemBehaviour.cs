using UnityEngine;

/// <summary>
/// A screen part that ViewController shows and hides by its path (parent name + "/" + object name).
/// </summary>
public class ViewItemBehaviour : MonoBehaviour, IForcedAwakeReceiver
{
	public virtual void OnReset()
	{
	}

	public virtual void OnShow()
	{
	}

	public virtual void OnHide()
	{
	}

	/// <summary>
	/// Registers with ViewController before the object is first active.
	/// </summary>
	public void ForcedAwake()
	{
		ViewController.Register(this);
		OnReset();
	}
}
