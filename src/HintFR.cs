using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hint for a randomly placed item: cameras[i] looks at the item's candidate position i.
/// </summary>
public class HintFR : Hint
{
	public RandomPlacement placement;
	public int itemIndex;
	public List<Camera> cameras;

	/// <summary>
	/// The camera of the candidate position nearest to where the item now stands.
	/// </summary>
	public Camera GetCameraForItem()
	{
		RandomPlacement.ItemInfo info = placement.itemInfos[itemIndex];
		int nearest = 0;
		for (int i = 1; i < info.randPositions.Count; i++)
		{
			if (Vector3.Distance(info.randPositions[i].position, info.trItem.position)
				< Vector3.Distance(info.randPositions[nearest].position, info.trItem.position))
			{
				nearest = i;
			}
		}
		return cameras[nearest];
	}
}
