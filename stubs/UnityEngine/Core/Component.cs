// Stand-in for Unity's Component: the part of a GameObject, with the lookups and messages it forwards.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectField;

		public GameObject gameObject { get { return gameObjectField; } }
		public Transform transform { get { return gameObjectField.transform; } }

		public override string name
		{
			get { return gameObjectField != null ? gameObjectField.name : base.name; }
			set { if (gameObjectField != null) gameObjectField.name = value; else base.name = value; }
		}

		public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }

		public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObjectField.GetComponent(type); }
		public Component GetComponent(string type) { return gameObjectField.GetComponent(type); }
		public T GetComponentInChildren<T>() { return gameObjectField.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObjectField.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectField.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { gameObjectField.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectField.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectField.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectField.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { gameObjectField.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { gameObjectField.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObjectField.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { gameObjectField.BroadcastMessage(methodName, parameter, options); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public virtual bool enabled
		{
			get { return enabledField; }
			// Only the flag is stored; in Unity, turning off a built-in behaviour such as a Camera
			// or a Light also stops what it does.
			set { enabledField = value; }
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
