/*
 * Tags a touch-control collider with the TOUCHJOYSTICK value that InputManager reports for it.
 */
using UnityEngine;

public class JoystickButton : MonoBehaviour
{
	public TOUCHJOYSTICK joyButton;

	void Start ()
	{
	}

	void Update ()
	{
	}
}
