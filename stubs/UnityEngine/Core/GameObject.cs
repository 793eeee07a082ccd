// Stand-in for Unity's GameObject: components, name, tag, layer, active state and the lookups over live objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool keepOnLoad;
		readonly Transform ownTransform;
		string ownTag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.gameObjectField = this;
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }

		internal bool activeInHierarchy
		{
			get { return selfActive && !destroyed && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// The setter takes any string in this stub. Unity throws when the tag is not defined in
		/// the project.
		/// </summary>
		public string tag { get { return ownTag; } set { ownTag = value; } }
		/// <summary>
		/// Any int is kept here. Unity accepts only layers 0 to 31 and logs an error otherwise.
		/// </summary>
		public int layer { get; set; }

		public void SetActive(bool value)
		{
			if (value == selfActive) return;
			List<GameObject> before = ActiveTree();
			selfActive = value;
			if (value) Activate();
			else Deactivate(before);
		}

		internal List<GameObject> ActiveTree() { return ownTransform.Tree().Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToList(); }

		// OnDisable, and the end of their coroutines, for the objects of the list that are no longer active.
		internal static void Deactivate(List<GameObject> before)
		{
			foreach (GameObject g in before)
				if (!g.activeInHierarchy) g.Deactivate();
		}

		// Wakes (Awake, OnEnable) every component of the tree that is now active in hierarchy.
		internal void Activate()
		{
			foreach (Transform t in ownTransform.Tree().ToList())
			{
				GameObject g = t.gameObject;
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToList())
					if (c is MonoBehaviour m && !m.destroyed) m.Wake();
			}
		}

		void Deactivate()
		{
			foreach (Component c in components.ToList())
				if (c is MonoBehaviour m && m.awoken)
				{
					if (m.enabledField) Messages.Call(m, "OnDisable");
					m.StopAllCoroutines();
				}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
				foreach (Type needed in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (needed != null && GetComponent(needed) == null) AddComponent(needed);
			Component c = AddComponentQuiet(type);
			if (c is MonoBehaviour m && activeInHierarchy) m.Wake();
			return c;
		}

		internal Component AddComponentQuiet(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectField = this;
			Serialization.FillDefaults(c, 0);
			components.Add(c);
			if (c is MonoBehaviour m) Engine.behaviours.Add(m);
			return c;
		}

		internal IEnumerable<Component> Alive { get { return components.Where(c => !c.destroyed); } }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) { return Alive.FirstOrDefault(type.IsInstanceOfType); }

		public Component GetComponent(string type)
		{
			return Alive.FirstOrDefault(c => { for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true; return false; });
		}

		public T GetComponentInChildren<T>()
		{
			foreach (Transform t in ownTransform.Tree())
				if (t.gameObject.activeInHierarchy)
				{
					Component c = t.gameObject.GetComponent(typeof(T));
					if (c != null) return (T)(object)c;
				}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return ownTransform.Tree().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.Alive).OfType<T>().ToArray();
		}

		public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver, false); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options, false); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { BroadcastMessage(methodName, parameter, options, true); }

		void BroadcastMessage(string methodName, object parameter, SendMessageOptions options, bool hasArg)
		{
			bool taken = false;
			foreach (Transform t in ownTransform.Tree().ToList())
				taken |= Messages.Send(t.gameObject, methodName, parameter, hasArg, SendMessageOptions.DontRequireReceiver);
			if (!taken && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && Engine.PathMatches(g, name));
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// An undefined tag gives null in this stub. Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.ownTag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => g.activeInHierarchy && g.ownTag == tag).ToArray();
		}
	}
}
