/*
 * Moves each listed item to one of its candidate positions, chosen uniformly at random. autoSet
 * decides whether this runs on Awake, on Start, or only when SetPlaces is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomPlacement : MonoBehaviour {
	public enum AutoSet {
		None,
		AtAwake,
		AtStart
	}

	[System.Serializable]
	public class ItemInfo {
		public Transform trItem;
		public List<Transform> randPositions;
	}

	public AutoSet autoSet;

	public List<ItemInfo> itemInfos;

	public void SetPlaces() {
		foreach(ItemInfo itI in itemInfos) {
			// With ints, Random.Range excludes the maximum, so 3 positions give rn 0, 1 or 2; each
			// list needs at least one entry.
			int rn = Random.Range(0, itI.randPositions.Count);
			itI.trItem.position = itI.randPositions[rn].position;
		}
	}

	private void Awake() {
		if (autoSet == AutoSet.AtAwake) {
			SetPlaces();
		}
	}

	void Start () {
		if (autoSet == AutoSet.AtStart) {
			SetPlaces();
		}
	}

	[ContextMenu("TestRandom")]
	public void TestRandom() {
		int[] stat = new int[4]{0, 0, 0, 0};
		for(int i =0; i < 100; i++) {
			int r = Random.Range(0, 4);
			stat[r]++;
		}
		for(int i = 0; i < 4; i++) {
			Debug.Log("stat[i] = " + stat[i]);
		}
	}
}
