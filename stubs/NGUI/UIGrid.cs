// Stand-in for NGUI's UIGrid (the NGUI plug-in is not in this repository): Reposition lays the active children out in a grid.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine = 0;		// children per row; 0 = one column

	// Places the active children in order: left to right, then row by row downwards.
	public void Reposition()
	{
		int index = 0;
		foreach (Transform child in GetComponentsInChildren<Transform>())
		{
			if (child.parent != transform)
				continue;
			int column = maxPerLine > 0 ? index % maxPerLine : 0;
			int row = maxPerLine > 0 ? index / maxPerLine : index;
			child.localPosition = new Vector3(cellWidth * column, cellHeight * -row, child.localPosition.z);
			index++;
		}
	}
}
