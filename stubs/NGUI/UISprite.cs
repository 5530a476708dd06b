// Stand-in for NGUI's UISprite (the NGUI plug-in is not in this repository): a widget whose width the HUD bars stretch.
public class UISprite : UIWidget
{
}
