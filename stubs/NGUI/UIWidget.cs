// Stand-in for NGUI's UIWidget (the NGUI plug-in is not in this repository): the base of the HUD widgets, with their alpha and width.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;	// as NGUI, not clamped: HudManager lerps it toward -1
	public int width = 100;		// NGUI's default widget width
}
