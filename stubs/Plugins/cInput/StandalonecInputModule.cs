// Stand-in for the cInput asset (Roidz): StandalonecInputModule, cInput's copy of uGUI's StandaloneInputModule.
// Here it only tells whether the player last used the mouse or the keys/pad (MenuController shows the cursor by it).
using UnityEngine;
using UnityEngine.EventSystems;

public class StandalonecInputModule : PointerInputModule
{
	public enum InputMode { Mouse, Buttons }

	InputMode mode = InputMode.Mouse;
	Vector3 lastMouse;
	bool seenMouse;

	public InputMode inputMode { get { return mode; } }

	// Buttons after a key goes down; Mouse after the mouse moves or a mouse button goes down.
	void Update()
	{
		bool keyDown = false, mouseDown = false;
		foreach (KeyCode k in Input.DownNow)
		{
			if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6) mouseDown = true;
			else keyDown = true;
		}
		Vector3 m = Input.mouse;
		if (mouseDown || (seenMouse && m != lastMouse)) mode = InputMode.Mouse;
		else if (keyDown) mode = InputMode.Buttons;
		lastMouse = m;
		seenMouse = true;
	}
}
