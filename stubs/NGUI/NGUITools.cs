// Stand-in for NGUI's NGUITools (the NGUI plug-in is not in this repository): the helper that tells whether an object is active.
using UnityEngine;

public static class NGUITools
{
	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}
}
