// Stand-in for NGUI's UIGrid (the NGUI plug-in is not in this repository): Reposition lays the active children out in one column.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;

	// Places the active children in order, one row each, downwards.
	public void Reposition()
	{
		int row = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeInHierarchy)
				continue;
			child.localPosition = new Vector3(0f, cellHeight * -row, child.localPosition.z);
			row++;
		}
	}
}
