/*
 * Difficulty picker whose toggles are indexed like Difficulty's levels (0 Easy, 1 Normal, 2 Hard);
 * showing it turns on the toggle of the saved level.
 */
using System.Collections.Generic;
using Managers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Zenject;

public class DifficultUi : ViewItemBehaviour {
	[Inject]
	private ButtonManager buttonManager;
	public List<Toggle> toggles;

	public override void OnShow()
	{
		base.OnShow();
		int lvlNum = Difficulty.levelNum;
		toggles[lvlNum].isOn = true;
	}

	public void OnClickBackPlane() {
		ViewController.ShowViewItem("UI/MainMenu");
	}

	public void OnNotAskChanged(bool value) {
	}

	/// <summary>
	/// Returns the index of the first toggle that is on, or -1 when none is.
	/// </summary>
	public int GetLevel() {
		int retIsOn = -1; 
		for(int i=0; i < toggles.Count; i++) {
			if (toggles[i].isOn) {
				retIsOn = i;
				break;
			}
		}
		return retIsOn;
	}
}
