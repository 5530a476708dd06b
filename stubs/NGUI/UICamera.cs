// Stand-in for NGUI's UICamera (the NGUI plug-in is not in this repository): the selected object and the control scheme in use.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Controller,
	}

	public static GameObject selectedObject;
	public static ControlScheme currentScheme = ControlScheme.Mouse;
}
