// Stand-in for Unity's GUIContent: what a GUI control shows (its text).
using System;

namespace UnityEngine
{
	[Serializable]
	public class GUIContent
	{
		string shown = "";

		public GUIContent() { }

		public GUIContent(string text) { shown = text ?? ""; }

		public string text { get { return shown; } set { shown = value; } }
	}
}
