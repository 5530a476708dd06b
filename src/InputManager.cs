/*
 * Turns keyboard/gamepad input and on-screen touch controls into a shared map of game actions.
 * Each frame ButtonControl first derives buttonsPressed from Unity's Input axes and buttons and
 * from the touchInput states, then clears touchInput to none. JoyStickControl then raycasts every
 * touch against the UI camera to refill touchInput, so touch states are read one frame after they
 * are captured. Both maps are static, filled once for all instances, and read directly by other
 * classes such as BossDoor. DisableOrEnableControls freezes this derivation and clears every
 * action.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-frame state of a touch control: buttonDown on the frame a touch begins, buttonPressed while
/// held, buttonUP on release, none otherwise.
/// </summary>
public enum BUTTONSTATES
{
	none,
	buttonPressed,
	buttonDown,
	buttonUP
}

/// <summary>
/// On-screen controls, identified through the JoystickButton component on the collider a touch
/// hits.
/// </summary>
public enum TOUCHJOYSTICK
{
	left,
	right,
	button1,
	button2,
	button3,
	button4,
	down,
	up

}

/// <summary>
/// Game actions; movement is derived from left/right input, and the Hold variants track a weapon
/// button being held rather than just pressed.
/// </summary>
public enum Buttons
{
	up,
	down,
	left,
	right,
	jump,
	interact,
	melee,
	oneHanded,
	oneHandedHold,
	twoHanded,
	twoHandedHold,
	movement
}

public class InputManager : MonoBehaviour
{
	/// <summary>
	/// When true, ButtonControl does nothing, leaving buttonsPressed as DisableOrEnableControls set
	/// it.
	/// </summary>
	bool disableControls;

	public LayerMask joystickMask;
	/// <summary>
	/// Objects hit in the current scan; touchesOld keeps the previous set so MouseControl can reset
	/// controls no longer under the pointer.
	/// </summary>
	private List<GameObject> touchList = new List<GameObject>();
	GameObject[] touchesOld;

	public Camera cameraUI;
	RaycastHit hit;

	/// <summary>
	/// Static so every scene and reader shares one map; up and down are never added by InitButtons,
	/// so indexing them throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<Buttons,bool> buttonsPressed = new Dictionary<Buttons, bool>();
	public static SortedDictionary<TOUCHJOYSTICK, BUTTONSTATES> touchInput = new SortedDictionary<TOUCHJOYSTICK, BUTTONSTATES>();

	/// <summary>
	/// Guards the Add calls in Awake: a second InputManager, for example after a scene load, would
	/// otherwise throw ArgumentException on duplicate keys.
	/// </summary>
	static bool isDictionarySet = false;

	void Awake ()
	{
		if (!isDictionarySet) {
			// initialize dictionaries
			InitTouchJoystick ();
			InitButtons ();
			isDictionarySet = true;
		}
	}

	void Update ()
	{
		// Order matters: ButtonControl consumes and clears last frame's touch states before
		// JoyStickControl records this frame's.
		ButtonControl ();
		JoyStickControl ();
	
	}

	void InitButtons ()
	{
		buttonsPressed.Add (Buttons.movement, false);
		buttonsPressed.Add (Buttons.right, false);
		buttonsPressed.Add (Buttons.left, false);
		buttonsPressed.Add (Buttons.jump, false);
		buttonsPressed.Add (Buttons.interact, false);
		buttonsPressed.Add (Buttons.melee, false);
		buttonsPressed.Add (Buttons.oneHanded, false);
		buttonsPressed.Add (Buttons.twoHanded, false);
		buttonsPressed.Add (Buttons.oneHandedHold, false);
		buttonsPressed.Add (Buttons.twoHandedHold, false);
	}

	void InitTouchJoystick ()
	{
		touchInput.Add (TOUCHJOYSTICK.left, BUTTONSTATES.none);
		touchInput.Add (TOUCHJOYSTICK.right, BUTTONSTATES.none);
		touchInput.Add (TOUCHJOYSTICK.button1, BUTTONSTATES.none);
		touchInput.Add (TOUCHJOYSTICK.button2, BUTTONSTATES.none);
		touchInput.Add (TOUCHJOYSTICK.button3, BUTTONSTATES.none);
		touchInput.Add (TOUCHJOYSTICK.button4, BUTTONSTATES.none);
		touchInput.Add (TOUCHJOYSTICK.down, BUTTONSTATES.none);
		touchInput.Add (TOUCHJOYSTICK.up, BUTTONSTATES.none);
	}

	public void DisableOrEnableControls (bool _disable)
	{
		// Every action is cleared on both disable and enable, so no held action carries over;
		// BossDoor disables controls right after its interact press.
		disableControls = _disable;

		buttonsPressed [Buttons.movement] = false;
		buttonsPressed [Buttons.right] = false;
		buttonsPressed [Buttons.left] = false;
		buttonsPressed [Buttons.jump] = false;
		buttonsPressed [Buttons.interact] = false;
		buttonsPressed [Buttons.melee] = false;
		buttonsPressed [Buttons.oneHanded] = false;
		buttonsPressed [Buttons.oneHandedHold] = false;
		buttonsPressed [Buttons.twoHanded] = false;
		buttonsPressed [Buttons.twoHandedHold] = false;
	}

	void ButtonControl ()
	{
		// While disabled, the final reset to none is skipped too, so touch states captured
		// meanwhile stay in touchInput until controls are enabled again.
		if (!disableControls) {
			//movement
			if (Mathf.Abs (Input.GetAxis ("Horizontal")) > 0.2f || touchInput [TOUCHJOYSTICK.left] == BUTTONSTATES.buttonPressed || touchInput[TOUCHJOYSTICK.right] == BUTTONSTATES.buttonPressed) {
				buttonsPressed [Buttons.movement] = true;

			} else {
				buttonsPressed [Buttons.movement] = false;
			}
			// && binds tighter than ||, so touch right counts only while touch left is none; with
			// both arrows held, movement is true but neither right nor left is.
			if (Input.GetAxis ("Horizontal") > 0.2f || touchInput [TOUCHJOYSTICK.right] == BUTTONSTATES.buttonPressed && touchInput [TOUCHJOYSTICK.left] == BUTTONSTATES.none) {
				buttonsPressed [Buttons.right] = true;
			} else {
				buttonsPressed [Buttons.right] = false;
			}
			if (Input.GetAxis ("Horizontal") < -0.2f || touchInput [TOUCHJOYSTICK.left] == BUTTONSTATES.buttonPressed && touchInput [TOUCHJOYSTICK.right] == BUTTONSTATES.none) {
				buttonsPressed [Buttons.left] = true;
			} else {
				buttonsPressed [Buttons.left] = false;
			}

			//Jump & interact
			if (Input.GetButtonDown ("Jump") || touchInput [TOUCHJOYSTICK.button3] == BUTTONSTATES.buttonPressed) {
				buttonsPressed [Buttons.jump] = true;
			}
			if (Input.GetButtonUp ("Jump") || touchInput [TOUCHJOYSTICK.button3] == BUTTONSTATES.buttonUP) {
				buttonsPressed [Buttons.jump] = false;
			}
			// Interact is true for one frame only: the frame Jump goes down, or the frame button3
			// reports buttonDown.
			if (Input.GetButtonDown ("Jump") || touchInput [TOUCHJOYSTICK.button3] == BUTTONSTATES.buttonDown) {
				buttonsPressed [Buttons.interact] = true;
			} else {
				buttonsPressed [Buttons.interact] = false;
			}

			//melee
			if (Input.GetButton ("Melee") && !Input.GetButtonDown ("Onehanded") && !Input.GetButtonDown ("Twohanded") && !Input.GetButton ("Onehanded") && !Input.GetButton ("Twohanded") || touchInput [TOUCHJOYSTICK.button1] == BUTTONSTATES.buttonPressed && touchInput [TOUCHJOYSTICK.button4] == BUTTONSTATES.none && touchInput [TOUCHJOYSTICK.button2] == BUTTONSTATES.none) {
				buttonsPressed [Buttons.melee] = true;
			} else {
				buttonsPressed [Buttons.melee] = false;
			}

			//onehanded
			if (Input.GetButtonDown ("Onehanded") && !Input.GetButtonDown ("Melee") && !Input.GetButton ("Melee") && !Input.GetButtonDown ("Twohanded") && !Input.GetButton ("Twohanded") || touchInput [TOUCHJOYSTICK.button4] == BUTTONSTATES.buttonDown && touchInput [TOUCHJOYSTICK.button1] == BUTTONSTATES.none && touchInput [TOUCHJOYSTICK.button2] == BUTTONSTATES.none) {
				buttonsPressed [Buttons.oneHanded] = true;
			} else {
				buttonsPressed [Buttons.oneHanded] = false;
			}

			//onehandedhold
			if (Input.GetButton ("Onehanded") && !Input.GetButtonDown ("Melee") && !Input.GetButton ("Melee") && !Input.GetButtonDown ("Twohanded") && !Input.GetButton ("Twohanded") || touchInput [TOUCHJOYSTICK.button4] == BUTTONSTATES.buttonPressed && touchInput [TOUCHJOYSTICK.button1] == BUTTONSTATES.none && touchInput [TOUCHJOYSTICK.button2] == BUTTONSTATES.none) {
				buttonsPressed [Buttons.oneHandedHold] = true;
			} else {
				buttonsPressed [Buttons.oneHandedHold] = false;
			}

			//twoHanded
			if (Input.GetButtonDown ("Twohanded") && !Input.GetButtonDown ("Melee") && !Input.GetButton ("Melee") && !Input.GetButtonDown ("Onehanded") && !Input.GetButton ("Onehanded") || touchInput [TOUCHJOYSTICK.button2] == BUTTONSTATES.buttonDown && touchInput [TOUCHJOYSTICK.button1] == BUTTONSTATES.none && touchInput [TOUCHJOYSTICK.button4] == BUTTONSTATES.none) {
				buttonsPressed [Buttons.twoHanded] = true;

			} else {
				buttonsPressed [Buttons.twoHanded] = false;
			}

			//twoHandedHold
			if (Input.GetButton ("Twohanded") && !Input.GetButtonDown ("Melee") && !Input.GetButton ("Melee") && !Input.GetButtonDown ("Onehanded") && !Input.GetButton ("Onehanded") || touchInput [TOUCHJOYSTICK.button2] == BUTTONSTATES.buttonPressed && touchInput [TOUCHJOYSTICK.button1] == BUTTONSTATES.none && touchInput [TOUCHJOYSTICK.button4] == BUTTONSTATES.none) {
				buttonsPressed [Buttons.twoHandedHold] = true;
			} else {
				buttonsPressed [Buttons.twoHandedHold] = false;
			}

			// Resets every touch control so each state is read once; a held touch is restored each
			// frame by JoyStickControl through Moved or Stationary.
			foreach (TOUCHJOYSTICK button in System.Enum.GetValues(typeof(TOUCHJOYSTICK))) {
				touchInput [button] = BUTTONSTATES.none;
			}
		} 
	}

	void JoyStickControl ()
	{  
		if (Input.touchCount > 0) {

			foreach (Touch touch in Input.touches) {
				touchesOld = new GameObject[touchList.Count];
				touchList.CopyTo (touchesOld);
				touchList.Clear ();
				Ray rayTouch = cameraUI.ScreenPointToRay (touch.position);
				RaycastHit hitTouch;
				// Only colliders on joystickMask within 1000 units of the UI camera count; a touch
				// that hits none changes nothing.
				if (Physics.Raycast (rayTouch, out hitTouch, 1000f, joystickMask)) {
					GameObject recipient = hitTouch.transform.gameObject;
					touchList.Add (recipient);

					// Each phase maps to one state. Several touches on the same control in one
					// frame overwrite each other, except that buttonDown is kept (see
					// SetJoystickButtonState).
					if (touch.phase == TouchPhase.Began) {
						SetJoystickButtonState (recipient, BUTTONSTATES.buttonDown);

					}
					if (touch.phase == TouchPhase.Ended) {
						SetJoystickButtonState (recipient, BUTTONSTATES.buttonUP);
					}
					if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
						SetJoystickButtonState (recipient, BUTTONSTATES.buttonPressed);
					}
					if (touch.phase == TouchPhase.Canceled) {
						SetJoystickButtonState (recipient, BUTTONSTATES.none);
					}
				}
			}
		}
	}

	/// <summary>
	/// Ignores objects without a JoystickButton. Once a control is buttonDown it keeps that state
	/// until ButtonControl resets it, so a press frame is not lost when another touch on the same
	/// control reports later in the loop.
	/// </summary>
	void SetJoystickButtonState (GameObject _buttonObject, BUTTONSTATES _state)
	{
		if (_buttonObject.GetComponent<JoystickButton> () != null) {
			TOUCHJOYSTICK joystickButton = _buttonObject.GetComponent<JoystickButton> ().joyButton;
			if (touchInput [joystickButton] != BUTTONSTATES.buttonDown)
				touchInput [joystickButton] = _state;
		}
				
	}

	/// <summary>
	/// Mouse version of JoyStickControl for the left button; afterwards, any control hit on the
	/// previous scan but not on this one is set back to none.
	/// </summary>
	void MouseControl ()
	{
		if (Input.GetMouseButton (0) || Input.GetMouseButtonDown (0) || Input.GetMouseButtonUp (0)) {
			touchesOld = new GameObject[touchList.Count];
			touchList.CopyTo (touchesOld);
			touchList.Clear ();
	
			Ray ray = cameraUI.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, (int)joystickMask)) {
				GameObject recipient = hit.transform.gameObject;
				touchList.Add (recipient);

				// GetMouseButton is also true on the press frame, so down and held both fire;
				// buttonDown, set first, survives because SetJoystickButtonState keeps it.
				if (Input.GetMouseButtonDown (0)) {
					SetJoystickButtonState (recipient, BUTTONSTATES.buttonDown);
				}
				if (Input.GetMouseButtonUp (0)) {
					SetJoystickButtonState (recipient, BUTTONSTATES.buttonUP);
				}
				if (Input.GetMouseButton (0)) {
					SetJoystickButtonState (recipient, BUTTONSTATES.buttonPressed);
				}
			}

			foreach (GameObject g in touchesOld) {  
				if (!touchList.Contains (g)) {
					SetJoystickButtonState (g, BUTTONSTATES.none);
				}
			}
		}
	}
}
