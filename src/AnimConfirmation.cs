/*
 * When an Animator state is entered or exited, finds a target object and passes it that state's
 * configured message through IAnimConfirmable.AnimConfirm. The target is resolved once and cached:
 * it is the animator's own object, or the object returned by its TransferTo component if it has
 * one.
 */
using UnityEngine;

public class AnimConfirmation : StateMachineBehaviour {

	[System.Serializable]
	public class SendMessInfo
	{
		public string evName;
		public int argI;
		public float argF;
	}
	public SendMessInfo onEnter;
	public SendMessInfo onExit;
	private GameObject targetTransferTo;

	GameObject GetConfirmTarget(Animator animator)
	{
		// The cached target is looked up again if it is destroyed, because a destroyed Unity
		// object compares equal to null.
		if (targetTransferTo == null)
		{
			targetTransferTo = animator.gameObject;
			TransferTo tt = targetTransferTo.GetComponent<TransferTo>();
			if (tt)
			{
				targetTransferTo = tt.GetTransferObject();
			}
		}
		return targetTransferTo;
	}

	public void SendMessageToTarget(GameObject target, SendMessInfo messInfo)
	{
		// A message with an empty event name is not delivered at all.
		if (target && messInfo.evName != "")
		{
			IAnimConfirmable targetComp = null;

			// If several components implement IAnimConfirmable, the last one found receives the
			// message.
			foreach (Component comp in target.GetComponents<MonoBehaviour>())
			{
				if (comp is IAnimConfirmable confirmable)
					targetComp = confirmable;
			}
			if (targetComp != null)
			{
				targetComp.AnimConfirm (messInfo);
			}
			else
			{
				Debug.Log("TargetComp is null");
			}
		}
	}


	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		GameObject target = GetConfirmTarget(animator);
		SendMessageToTarget(target, onEnter);
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		GameObject target = GetConfirmTarget(animator);
		SendMessageToTarget(target, onExit);
	}


}
