/*
 * Sets up and persists the game's input bindings through cInput, keeping ten gameplay inputs in
 * one fixed order: Up, Down, Left, Right, Action, Stealth, Investigate, Menu, Map, Cancel. Awake
 * builds keyboard and gamepad default lists in that order. It binds them along with menu keys,
 * per-joystick axis keys and two virtual axes. The public methods read, change, swap and revert
 * bindings by index in that same order. When a rebinding collides with another gameplay input,
 * SolveDuplicateKeys finds the clash and SwapKeys trades the two keys, then asks the keyboard or
 * gamepad setup objects to store their current key.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputController : MonoBehaviour
{
		
	/// <summary>
	/// Default bindings in the canonical input order, filled by InitializeDefaults and reused by
	/// RevertDefaults.
	/// </summary>
	List<string>	defaultKeyboard;
	List<string>	defaultGamepad;
		
	//starts
	void Awake ()
	{
		// Keeps this object, and with it the default lists, alive across scene loads.
		DontDestroyOnLoad (gameObject);
		cInput.allowDuplicates = true;
	
		// Must run before the SetKey calls below, which index both default lists.
		InitializeDefaults ();
	
		cInput.SetKey ("Up", defaultKeyboard [0], defaultGamepad [0]);
		cInput.SetKey ("Down", defaultKeyboard [1], defaultGamepad [1]);
		cInput.SetKey ("Left", defaultKeyboard [2], defaultGamepad [2]);
		cInput.SetKey ("Right", defaultKeyboard [3], defaultGamepad [3]);
		cInput.SetKey ("Action", defaultKeyboard [4], defaultGamepad [4]);
		cInput.SetKey ("Stealth", defaultKeyboard [5], defaultGamepad [5]);
		cInput.SetKey ("Investigate", defaultKeyboard [6], defaultGamepad [6]);
		cInput.SetKey ("Menu", defaultKeyboard [7], defaultGamepad [7]);
		cInput.SetKey ("Map", defaultKeyboard [8], defaultGamepad [8]);
		cInput.SetKey ("Cancel", defaultKeyboard [9], defaultGamepad [9]);

		
		// Menu inputs sit outside the default lists, so ChangeGameplayKeys and RevertDefaults
		// never touch them. Some share keys with gameplay inputs: Space is both Investigate and
		// MenuConfirm, and Escape is both Cancel and MenuCancel.
		cInput.SetKey ("MenuNav+", "W", Keys.Xbox1BumperRight);
		cInput.SetKey ("MenuNav-", "Q", Keys.Xbox1BumperLeft);
		cInput.SetKey ("MenuConfirm", "Space", Keys.Xbox1A);
		cInput.SetKey ("MenuAlternate", "Return", "A");
		cInput.SetKey ("MenuCancel", "Escape", Keys.Xbox1B);
		cInput.SetKey ("MenuDefaults", "Tab", Keys.Xbox1X);
						
		// Each JoyAxis name takes an axis's negative direction as its first key and its positive
		// direction as its second. InputReader.AnyJoystickDown polls these names to notice stick
		// movement. The same ten names are set again below for joysticks 2 to 4.
		cInput.SetKey ("JoyAxis1", "Joy1 Axis 1-", "Joy1 Axis 1+");
		cInput.SetKey ("JoyAxis2", "Joy1 Axis 2-", "Joy1 Axis 2+");
		cInput.SetKey ("JoyAxis3", "Joy1 Axis 3-", "Joy1 Axis 3+");
		cInput.SetKey ("JoyAxis4", "Joy1 Axis 4-", "Joy1 Axis 4+");
		cInput.SetKey ("JoyAxis5", "Joy1 Axis 5-", "Joy1 Axis 5+");
		cInput.SetKey ("JoyAxis6", "Joy1 Axis 6-", "Joy1 Axis 6+");
		cInput.SetKey ("JoyAxis7", "Joy1 Axis 7-", "Joy1 Axis 7+");
		cInput.SetKey ("JoyAxis8", "Joy1 Axis 8-", "Joy1 Axis 8+");
		cInput.SetKey ("JoyAxis9", "Joy1 Axis 9-", "Joy1 Axis 9+");
		cInput.SetKey ("JoyAxis10", "Joy1 Axis 10-", "Joy1 Axis 10+");

		cInput.SetKey ("JoyAxis1", "Joy2 Axis 1-", "Joy2 Axis 1+");
		cInput.SetKey ("JoyAxis2", "Joy2 Axis 2-", "Joy2 Axis 2+");
		cInput.SetKey ("JoyAxis3", "Joy2 Axis 3-", "Joy2 Axis 3+");
		cInput.SetKey ("JoyAxis4", "Joy2 Axis 4-", "Joy2 Axis 4+");
		cInput.SetKey ("JoyAxis5", "Joy2 Axis 5-", "Joy2 Axis 5+");
		cInput.SetKey ("JoyAxis6", "Joy2 Axis 6-", "Joy2 Axis 6+");
		cInput.SetKey ("JoyAxis7", "Joy2 Axis 7-", "Joy2 Axis 7+");
		cInput.SetKey ("JoyAxis8", "Joy2 Axis 8-", "Joy2 Axis 8+");
		cInput.SetKey ("JoyAxis9", "Joy2 Axis 9-", "Joy2 Axis 9+");
		cInput.SetKey ("JoyAxis10", "Joy2 Axis 10-", "Joy2 Axis 10+");

		cInput.SetKey ("JoyAxis1", "Joy3 Axis 1-", "Joy3 Axis 1+");
		cInput.SetKey ("JoyAxis2", "Joy3 Axis 2-", "Joy3 Axis 2+");
		cInput.SetKey ("JoyAxis3", "Joy3 Axis 3-", "Joy3 Axis 3+");
		cInput.SetKey ("JoyAxis4", "Joy3 Axis 4-", "Joy3 Axis 4+");
		cInput.SetKey ("JoyAxis5", "Joy3 Axis 5-", "Joy3 Axis 5+");
		cInput.SetKey ("JoyAxis6", "Joy3 Axis 6-", "Joy3 Axis 6+");
		cInput.SetKey ("JoyAxis7", "Joy3 Axis 7-", "Joy3 Axis 7+");
		cInput.SetKey ("JoyAxis8", "Joy3 Axis 8-", "Joy3 Axis 8+");
		cInput.SetKey ("JoyAxis9", "Joy3 Axis 9-", "Joy3 Axis 9+");
		cInput.SetKey ("JoyAxis10", "Joy3 Axis 10-", "Joy3 Axis 10+");
	
		cInput.SetKey ("JoyAxis1", "Joy4 Axis 1-", "Joy4 Axis 1+");
		cInput.SetKey ("JoyAxis2", "Joy4 Axis 2-", "Joy4 Axis 2+");
		cInput.SetKey ("JoyAxis3", "Joy4 Axis 3-", "Joy4 Axis 3+");
		cInput.SetKey ("JoyAxis4", "Joy4 Axis 4-", "Joy4 Axis 4+");
		cInput.SetKey ("JoyAxis5", "Joy4 Axis 5-", "Joy4 Axis 5+");
		cInput.SetKey ("JoyAxis6", "Joy4 Axis 6-", "Joy4 Axis 6+");
		cInput.SetKey ("JoyAxis7", "Joy4 Axis 7-", "Joy4 Axis 7+");
		cInput.SetKey ("JoyAxis8", "Joy4 Axis 8-", "Joy4 Axis 8+");
		cInput.SetKey ("JoyAxis9", "Joy4 Axis 9-", "Joy4 Axis 9+");
		cInput.SetKey ("JoyAxis10", "Joy4 Axis 10-", "Joy4 Axis 10+");
	
	
		//the Virtual Axis the game uses
		cInput.SetAxis ("Horizontal", "Left", "Right", 1000f, 1000f, 0.0001f);
		// Vertical takes Down as negative and Up as positive, so both axes rely on the directional
		// keys bound above.
		cInput.SetAxis ("Vertical", "Down", "Up", 1000f, 1000f, 0.0001f);
	
		cInput.ResetInputs ();
	}

	
	//the default keys
	void InitializeDefaults ()
	{
			
		//DEFAULT KEYS FOR KEYBOARD
		defaultKeyboard = new List<string> ();
		defaultKeyboard.Add ("UpArrow");
		defaultKeyboard.Add ("DownArrow");
		defaultKeyboard.Add ("LeftArrow");
		defaultKeyboard.Add ("RightArrow");
		defaultKeyboard.Add ("A");
		defaultKeyboard.Add ("S");
		defaultKeyboard.Add ("Space");
		defaultKeyboard.Add ("Return");
		defaultKeyboard.Add ("Tab");
		defaultKeyboard.Add ("Escape");
			
		//DEFAULT KEYS FOR GAMEPAD
		defaultGamepad = new List<string> ();
		// Gamepad defaults line up with defaultKeyboard by index; for example, index 6 pairs Space
		// with Xbox1A for Investigate.
		defaultGamepad.Add (Keys.Xbox1LStickUp);
		defaultGamepad.Add (Keys.Xbox1LStickDown);
		defaultGamepad.Add (Keys.Xbox1LStickLeft);
		defaultGamepad.Add (Keys.Xbox1LStickRight);
		defaultGamepad.Add (Keys.Xbox1X);
		defaultGamepad.Add (Keys.Xbox1TriggerRight);
		defaultGamepad.Add (Keys.Xbox1A);
		defaultGamepad.Add (Keys.Xbox1Start);
		defaultGamepad.Add (Keys.Xbox1Back);
		defaultGamepad.Add (Keys.Xbox1B);
	}
		
	/// <summary>
	/// Both lists need at least ten entries in canonical order, and entry i of each goes to the
	/// input that GetInputString(i) names. KeyReassignedEvent is raised once, after all ten are
	/// changed.
	/// </summary>
	public void ChangeGameplayKeys (List<string> keyboardList, List<string> gamepadList)
	{
		cInput.ChangeKey ("Up", keyboardList [0], gamepadList [0]);
		cInput.ChangeKey ("Down", keyboardList [1], gamepadList [1]);
		cInput.ChangeKey ("Left", keyboardList [2], gamepadList [2]);
		cInput.ChangeKey ("Right", keyboardList [3], gamepadList [3]);
		cInput.ChangeKey ("Action", keyboardList [4], gamepadList [4]);
		cInput.ChangeKey ("Stealth", keyboardList [5], gamepadList [5]);
		cInput.ChangeKey ("Investigate", keyboardList [6], gamepadList [6]);
		cInput.ChangeKey ("Menu", keyboardList [7], gamepadList [7]);
		cInput.ChangeKey ("Map", keyboardList [8], gamepadList [8]);
		cInput.ChangeKey ("Cancel", keyboardList [9], gamepadList [9]);

		EventManager.KeyReassignedEvent ();
	}

	/// <summary>
	/// keyType picks which of an input's two keys to read; SwapKeys treats 1 as the keyboard key
	/// and 2 as the gamepad key. The result is in canonical order, so its indices match GetInputID.
	/// </summary>
	public List<string> GetGameplayKeys (int keyType)
	{
		List<string> keys = new List<string> ();
		keys.Add (cInput.GetText ("Up", keyType));
		keys.Add (cInput.GetText ("Down", keyType));
		keys.Add (cInput.GetText ("Left", keyType));
		keys.Add (cInput.GetText ("Right", keyType));
		keys.Add (cInput.GetText ("Action", keyType));
		keys.Add (cInput.GetText ("Stealth", keyType));
		keys.Add (cInput.GetText ("Investigate", keyType));
		keys.Add (cInput.GetText ("Menu", keyType));
		keys.Add (cInput.GetText ("Map", keyType));
		keys.Add (cInput.GetText ("Cancel", keyType));
		
		return keys;
	}

	/// <summary>
	/// The changed input's own slot is skipped by index, since it may already read newKey. Example:
	/// keyboard Action changes from A to S while Stealth holds S. Index 5 matches, and
	/// SwapKeys("Stealth", "A", "Action", "S", 1) gives Stealth the old A. If lastChangedInput is
	/// unknown, iD is -1 and no slot is skipped.
	/// </summary>
	public void SolveDuplicateKeys (int keyType, string lastChangedInput, string oldKey, string newKey)
	{
		List<string> keysList = GetGameplayKeys (keyType);
		int iD = GetInputID (lastChangedInput);
		for (int i = 0; i < keysList.Count; i++) {
			if (i != iD && keysList [i] == newKey) {
				SwapKeys (GetInputString (i), oldKey, lastChangedInput, newKey, keyType);
			}
		
		}
	}

	public void SwapKeys (string firstInput, string firstInputKey, string   secondInput, string secondInputKey, int inputType)
	{ 
		print ("Swapping: " + firstInput + " to " + firstInputKey + " & " + secondInput + " to " + secondInputKey);
		// Only the chosen device's key changes, because each ChangeKey passes the input's other
		// key back unchanged through GetText. Any other inputType does nothing.
		if (inputType == 1) {
			cInput.ChangeKey (firstInput, firstInputKey, cInput.GetText (firstInput, 2));            
			cInput.ChangeKey (secondInput, secondInputKey, cInput.GetText (secondInput, 2));    
			StoreButtonSetUpKeyboard ();
		} else if (inputType == 2) {
			cInput.ChangeKey (firstInput, cInput.GetText (firstInput, 1), firstInputKey);            
			cInput.ChangeKey (secondInput, cInput.GetText (secondInput, 1), secondInputKey);    
			StoreButtonSetUpGamepad ();
		}
	}

	void StoreButtonSetUpKeyboard ()
	{
		// GameObject.Find returns null when no active object has this name, so one must exist
		// here. DontRequireReceiver stops children without StoreCurrentKey from logging errors.
		GameObject.Find ("keyboard").BroadcastMessage ("StoreCurrentKey", SendMessageOptions.DontRequireReceiver);       
	}
	
	void StoreButtonSetUpGamepad ()
	{
		GameObject.Find ("gamepad").BroadcastMessage ("StoreCurrentKey", SendMessageOptions.DontRequireReceiver);    
	}

	/// <summary>
	/// Inverse of GetInputString over the canonical order; unknown names log a warning and give -1.
	/// </summary>
	int GetInputID (string input)
	{
		if (input == "Up") {
			return 0;
		} else if (input == "Down") {
			return 1;
		} else if (input == "Left") {
			return 2;
		} else if (input == "Right") {
			return 3;
		} else if (input == "Action") {
			return 4;
		} else if (input == "Stealth") {
			return 5;
		} else if (input == "Investigate") {
			return 6;
		} else if (input == "Menu") {
			return 7;
		} else if (input == "Map") {
			return 8;
		} else if (input == "Cancel") {
			return 9;
		}
        Debug.LogWarning("something went wrong!");
		return -1;
	}
	/// <summary>
	/// Unknown IDs log a warning and return the literal oops!.
	/// </summary>
	string GetInputString (int ID)
	{
		if (ID == 0) {
			return "Up";
		} else if (ID == 1) {
			return "Down";
		} else if (ID == 2) {
			return "Left";
		} else if (ID == 3) {
			return "Right";
		} else if (ID == 4) {
			return "Action";
		} else if (ID == 5) {
			return "Stealth";
		} else if (ID == 6) {
			return "Investigate";
		} else if (ID == 7) {
			return "Menu";
		} else if (ID == 8) {
			return "Map";
		} else if (ID == 9) {
			return "Cancel";
		}
        Debug.LogWarning("something went wrong!");
		return "oops!";
	}

	/// <summary>
	/// Only meaningful after Awake has filled the default lists. It raises KeyReassignedEvent
	/// through ChangeGameplayKeys.
	/// </summary>
	public void RevertDefaults ()
	{
		ChangeGameplayKeys (defaultKeyboard, defaultGamepad);
	}
}
