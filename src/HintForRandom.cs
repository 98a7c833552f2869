using UnityEngine;

/// <summary>
/// Trigger area that offers its hint through HintGuiForRandom while the player stands in it.
/// </summary>
public class HintForRandom : MonoBehaviour
{
	public bool isNeedVideo;

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			HintGuiForRandom.inst.OnHintAreaEnter(this);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			HintGuiForRandom.inst.OnHintAreaExit(this);
		}
	}
}
