// Stand-in for NGUI's UILabel (the NGUI plug-in is not in this repository): a widget that holds a text and its color.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";
	public Color color = Color.white;
}
