/*
 * Tracks whether the player last used a gamepad or the keyboard, and records at start-up whether
 * any connected controller reports an Xbox name. Each frame, Update compares fresh presses with
 * AnyJoystickDown, which checks joystick buttons and the JoyAxis inputs bound by InputController.
 * It flips isUsingGamepad and raises EventManager.KeyReassignedEvent only when the mode changes.
 */
using UnityEngine;
using System;

public class InputReader : MonoBehaviour
{

	[SerializeField]
	public bool isUsingGamepad;
	[SerializeField]
	public bool isXboxControllerConnected;
	[SerializeField]
	string[] controllerNames;

	// Use this for initialization
	void Start ()
	{
		controllerNames = new string[Input.GetJoystickNames ().Length];
		controllerNames = Input.GetJoystickNames ();
		// Evaluated once from the names read here and not refreshed later in this class.
		isXboxControllerConnected = CheckForXboxController ();
	}


	// Update is called once per frame
	void Update ()
	{
		// Input.anyKeyDown is also true for joystick and mouse buttons, so the joystick check
		// keeps a gamepad press from switching to keyboard mode. A mouse click does switch it.
		if (Input.anyKeyDown && !AnyJoystickDown () && isUsingGamepad) {
			print ("we should be here");
			isUsingGamepad = false;
			EventManager.KeyReassignedEvent ();
		} 
		// Both branches test the current mode first, so further presses on the same device raise
		// no more events.
		if (AnyJoystickDown () && !isUsingGamepad) {
			print ("we should be here");
			isUsingGamepad = true;
			EventManager.KeyReassignedEvent ();
		}
	}

	/// <summary>
	/// Matches only the four spellings tested, so a name such as xBox is not found. With no
	/// joysticks the array is empty and this returns false.
	/// </summary>
	bool CheckForXboxController ()
	{
		foreach (string controllerName in controllerNames) {
			if (controllerName.Contains ("Xbox") || controllerName.Contains ("XBox") || controllerName.Contains ("XBOX") || controllerName.Contains ("xbox")) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Checks buttons 0 to 19 on joysticks 1 and 2 and on the any-joystick codes, then the ten
	/// JoyAxis cInput names. Presses on joysticks 3 and 4 therefore count through the any-joystick
	/// codes, and stick movement counts through cInput.
	/// </summary>
	public static bool AnyJoystickDown ()
	{
		if (Input.GetKeyDown (KeyCode.Joystick1Button0) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button1) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button2) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button3) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button4) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button5) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button6) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button7) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button8) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button9) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button10) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button11) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button12) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button13) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button14) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button15) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button16) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button17) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button18) ||
		    Input.GetKeyDown (KeyCode.Joystick1Button19) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button0) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button1) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button2) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button3) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button4) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button5) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button6) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button7) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button8) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button9) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button10) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button11) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button12) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button13) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button14) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button15) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button16) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button17) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button18) ||
		    Input.GetKeyDown (KeyCode.Joystick2Button19) ||
		    Input.GetKeyDown (KeyCode.JoystickButton0) ||
		    Input.GetKeyDown (KeyCode.JoystickButton1) ||
		    Input.GetKeyDown (KeyCode.JoystickButton2) ||
		    Input.GetKeyDown (KeyCode.JoystickButton3) ||
		    Input.GetKeyDown (KeyCode.JoystickButton4) ||
		    Input.GetKeyDown (KeyCode.JoystickButton5) ||
		    Input.GetKeyDown (KeyCode.JoystickButton6) ||
		    Input.GetKeyDown (KeyCode.JoystickButton7) ||
		    Input.GetKeyDown (KeyCode.JoystickButton8) ||
		    Input.GetKeyDown (KeyCode.JoystickButton9) ||
		    Input.GetKeyDown (KeyCode.JoystickButton10) ||
		    Input.GetKeyDown (KeyCode.JoystickButton11) ||
		    Input.GetKeyDown (KeyCode.JoystickButton12) ||
		    Input.GetKeyDown (KeyCode.JoystickButton13) ||
		    Input.GetKeyDown (KeyCode.JoystickButton14) ||
		    Input.GetKeyDown (KeyCode.JoystickButton15) ||
		    Input.GetKeyDown (KeyCode.JoystickButton16) ||
		    Input.GetKeyDown (KeyCode.JoystickButton17) ||
		    Input.GetKeyDown (KeyCode.JoystickButton18) ||
		    Input.GetKeyDown (KeyCode.JoystickButton19) ||
		    cInput.GetKeyDown("JoyAxis1") ||
		    cInput.GetKeyDown("JoyAxis2") ||
		    cInput.GetKeyDown("JoyAxis3") ||
		    cInput.GetKeyDown("JoyAxis4") ||
		    cInput.GetKeyDown("JoyAxis5") ||
		    cInput.GetKeyDown("JoyAxis6") ||
		    cInput.GetKeyDown("JoyAxis7") ||
		    cInput.GetKeyDown("JoyAxis8") ||
		    cInput.GetKeyDown("JoyAxis9") ||
		    cInput.GetKeyDown("JoyAxis10")) {
			return true;
		} else {
			return false;
		}
	}
}
