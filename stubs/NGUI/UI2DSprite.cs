// Stand-in for NGUI's UI2DSprite (the NGUI plug-in is not in this repository): a widget that shows a Unity Sprite.
using UnityEngine;

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}
