/*
 * Drives two chains from what a mini object holder contains. Each frame it reapplies a shared
 * curve and scale time to both chains and locks the holder while either chain is busy. On the
 * frame the holder gains or loses a Ruby or Artefact, it sends opposite move messages to the two
 * chains. A debug toggle swaps the held object between empty and Ruby.
 */
using UnityEngine;
using System.Collections;

public class A3_R9_PuzzleController : MonoBehaviour {

	public ChainControler chain1;
	public ChainControler chain2;
	public MiniObjectHolder miniObject;
	
	public AnimationCurve overrideCurve;
	
	public float overrideScaleTime = 2f;
	public bool DEBUG_SWITCH;
	
	private bool hasObject;
	
	// Use this for initialization
	IEnumerator Start () {
		// Waits for the end of the first frame, so the first override lands after that frame's
		// other Start calls have run.
		yield return new WaitForEndOfFrame();
		
		chain1.OverrideCurve(overrideCurve);
		chain2.OverrideCurve(overrideCurve);

		chain1.OverrideScaleTime(overrideScaleTime);
		chain2.OverrideScaleTime(overrideScaleTime);
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame, so edits to the curve or time take effect while playing.
		chain1.OverrideCurve(overrideCurve);
		chain2.OverrideCurve(overrideCurve);

		chain1.OverrideScaleTime(overrideScaleTime);
		chain2.OverrideScaleTime(overrideScaleTime);
		
		if(DEBUG_SWITCH == true) {
			// Cleared at once so one tick of the switch toggles the held object only once.
			DEBUG_SWITCH = false;
			
			if(miniObject.objectThatImHolding == MiniObjectHolder.MiniObject.empty)
				miniObject.objectThatImHolding = MiniObjectHolder.MiniObject.Ruby;
			else
				miniObject.objectThatImHolding = MiniObjectHolder.MiniObject.empty;
		}


		if(chain1.isBusy == true || chain2.isBusy == true)
			miniObject.lockActivate = true;
		else
			miniObject.lockActivate = false;
		
		
		// hasObject keeps the last state so the move messages fire only on a change, not every
		// frame: gaining either item sends chain1 on and chain2 back, and losing it reverses both.
		if(!hasObject)
		{
			if(miniObject.objectThatImHolding == MiniObjectHolder.MiniObject.Ruby ||
			   miniObject.objectThatImHolding == MiniObjectHolder.MiniObject.Artefact)
			{
				hasObject = true;
				chain1.SendMessage("M_MoveOn");
				chain2.SendMessage("M_MoveBack");
			}
		} else if(hasObject &&
		 miniObject.objectThatImHolding != MiniObjectHolder.MiniObject.Ruby &&
		 miniObject.objectThatImHolding != MiniObjectHolder.MiniObject.Artefact)
		{
			hasObject = false;
			chain1.SendMessage("M_MoveBack");
			chain2.SendMessage("M_MoveOn");
		}
	}
}
