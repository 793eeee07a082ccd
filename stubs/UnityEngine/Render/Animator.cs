// Stand-in for Unity's Animator (and AnimatorStateInfo): no animation; the state is the one last played or triggered.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		// The current state's name (the Player may set the entry state), the one before the last trigger,
		// and the triggers set and not reset.
		internal string state = "";
		string beforeTrigger = "";
		internal HashSet<string> triggers = new HashSet<string>();

		public void Play(string stateName)
		{
			state = stateName;
		}

		public void SetTrigger(string name)
		{
			triggers.Add(name);
			if (state != name) beforeTrigger = state;
			state = name;
		}

		public void ResetTrigger(string name)
		{
			if (triggers.Remove(name) && state == name) state = beforeTrigger;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string stateName;

		internal AnimatorStateInfo(string stateName) { this.stateName = stateName ?? ""; }

		// True for the state's name, or its full path "Layer.State".
		public bool IsName(string name)
		{
			if (name == null || stateName == "") return false;
			return name == stateName || name.EndsWith("." + stateName);
		}
	}
}
