// Stand-in for Unity's Renderer: whether an object is drawn, and its materials (shared, or a per-renderer instance).
namespace UnityEngine
{
	public class Renderer : Component
	{
		bool isEnabled = true;
		// The materials as the scene assigns them; owned[i] is true once slot i holds this renderer's own instance.
		Material[] slots = new Material[0];
		bool[] owned = new bool[0];

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		// What Unity's sharedMaterials is: the assets, not copied (the Player sets this one).
		internal Material[] sharedMaterials
		{
			get { return (Material[])slots.Clone(); }
			set
			{
				slots = value == null ? new Material[0] : (Material[])value.Clone();
				owned = new bool[slots.Length];
			}
		}

		public Material sharedMaterial
		{
			get { return slots.Length > 0 ? slots[0] : null; }
			set { Assign(value, false); }
		}

		// This renderer's own material: on first read a copy of the shared one (a blank one when there is none).
		public Material material
		{
			get
			{
				if (slots.Length == 0) Assign(null, false);
				return Own(0);
			}
			set { Assign(value, true); }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < slots.Length; i++) Own(i);
				return (Material[])slots.Clone();
			}
			set
			{
				slots = value == null ? new Material[0] : (Material[])value.Clone();
				owned = new bool[slots.Length];
				for (int i = 0; i < owned.Length; i++) owned[i] = true;
			}
		}

		void Assign(Material m, bool own)
		{
			if (slots.Length == 0)
			{
				slots = new Material[1];
				owned = new bool[1];
			}
			slots[0] = m;
			owned[0] = own && m != null;
		}

		Material Own(int i)
		{
			if (!owned[i] || slots[i] == null)
			{
				slots[i] = slots[i] == null ? new Material() : new Material(slots[i]);
				owned[i] = true;
			}
			return slots[i];
		}
	}
}
