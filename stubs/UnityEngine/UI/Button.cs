// Stand-in for Unity's UI Button: a Selectable that, when pressed or submitted, runs the calls of its onClick.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable, ISubmitHandler
	{
		// The calls that the Inspector stored (the Player sets them).
		[Serializable]
		internal class ButtonClickedEvent
		{
			public List<PersistentCall> calls = new List<PersistentCall>();

			internal void Invoke()
			{
				foreach (PersistentCall call in calls.ToArray())
					if (call != null) call.Invoke();
			}
		}

		[SerializeField]
		internal ButtonClickedEvent onClick = new ButtonClickedEvent();

		// A click: the calls run only when the button is active in hierarchy, enabled and interactable.
		internal void Press()
		{
			if (!Usable) return;
			if (onClick != null) onClick.Invoke();
		}

		void ISubmitHandler.OnSubmit(BaseEventData eventData) { Press(); }
	}
}
