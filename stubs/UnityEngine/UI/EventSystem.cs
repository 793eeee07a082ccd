// Stand-in for Unity's EventSystem: which uGUI object is selected; the last one enabled is the current one.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

		// The object selected first (set in the Inspector), selected at Start when nothing is yet.
		[SerializeField]
		internal GameObject firstSelected;
		GameObject selected;

		public static EventSystem current
		{
			get
			{
				enabledSystems.RemoveAll(s => s == null);
				return enabledSystems.Count > 0 ? enabledSystems[enabledSystems.Count - 1] : null;
			}
		}

		public GameObject currentSelectedGameObject { get { return selected; } }

		public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { this.selected = selected; }

		void OnEnable()
		{
			enabledSystems.Remove(this);
			enabledSystems.Add(this);
		}

		void OnDisable() { enabledSystems.Remove(this); }

		void Start()
		{
			if (selected == null && firstSelected != null) selected = firstSelected;
		}
	}
}
