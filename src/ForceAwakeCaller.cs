/*
 * During Awake, calls ForcedAwake on every MonoBehaviour that implements IForcedAwakeReceiver. It
 * does this first on this object when callForThis is set, then on each object in callFor in list
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ForceAwakeCaller : MonoBehaviour
{
	public List<GameObject> callFor;
	public bool callForThis = true;

	public void CallForGameObject(GameObject obj)
	{
		foreach( Component comp in obj.GetComponents<MonoBehaviour>() ) {
			if( comp is IForcedAwakeReceiver receiver ) {
				receiver.ForcedAwake();
			}
		}
	}

	void Awake()
	{
		if (callForThis)
		{
			CallForGameObject(gameObject);
		}
		foreach(GameObject obj in callFor)
		{
			CallForGameObject(obj);
		}
	}
}
