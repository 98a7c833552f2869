using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger area that offers its hint through HintGui while the player stands in it.
/// </summary>
public class Hint : MonoBehaviour
{
	public enum ProjAnimStart
	{
		AtGameStart,
		AtCamReady
	}

	[Serializable]
	public class Projection
	{
		public Animator anim;
		public ProjAnimStart animStart;
	}

	public bool isNeedVideo;
	public Camera cam;
	public GameObject hintInstalation;
	public List<Projection> projections;
	public Vector3 destCamPos;
	public Quaternion destCamRot;
	/// <summary>
	/// Cleared when the hinted item is picked up; leaving the area still clears the icon.
	/// </summary>
	[NonSerialized] public bool isNeedToShow = true;

	private void OnTriggerEnter(Collider other)
	{
		if (isNeedToShow && other.CompareTag("Player"))
		{
			HintGui.inst.OnHintAreaEnter(this);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			HintGui.inst.OnHintAreaExit(this);
		}
	}
}
