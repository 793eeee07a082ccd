/*
 * Holds a list of rules, and ActivateMessages runs every rule whose condition matches the given
 * mini object. A rule with isEqualTo set fires when the object equals its own, and one without it
 * fires when the object differs. A firing rule walks targetList and messageList side by side.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (MiniObjectHolder))]
public class MiniObjectActivator : MonoBehaviour {
	public MiniObjectHolder miniObjectHolderReference;
	public List<MiniObjMessage> triggerMessages;

	void Start () {
	
	}

	void Update () {
	
	}

	public void ActivateMessages (MiniObjectHolder.MiniObject miniObjectTrigger) {
		foreach(MiniObjMessage m in triggerMessages) {
			// && binds tighter than ||, so this reads (equal and isEqualTo) or (different and not
			// isEqualTo). Example: a WineVial rule with isEqualTo false fires for MilkVial.
			if(m.miniObjectThatActivate == miniObjectTrigger && m.isEqualTo || m.miniObjectThatActivate != miniObjectTrigger && !m.isEqualTo) {
				m.ActivateTargets();
			}
		}
	}
	
	[System.Serializable]
	public class MiniObjMessage {
		public MiniObjectHolder.MiniObject miniObjectThatActivate;
		public bool isEqualTo;
		public List<GameObject> targetList;
		public List<string> messageList;
		
		public void ActivateTargets() {
			// messageList is indexed by target position, so it needs at least as many entries as
			// targetList.
			for(int i=0; i<targetList.Count; ++i) {
				if(messageList[i] == "enable"){
					GameObjectHelper.SetActiveRecursively(targetList[i], true);
				}
				else if(messageList[i] == "disable" || messageList[i] == "destroy"){
					GameObjectHelper.SetActiveRecursively(targetList[i], false);
				}
				else {
					// Any other string is sent as a method name to the target via SendMessage.
					targetList[i].SendMessage(messageList[i]);
				}
			}
		}
	}
}
