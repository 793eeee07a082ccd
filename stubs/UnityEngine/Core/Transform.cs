// Stand-in for Unity's Transform: the hierarchy (children in order), local and world position, rotation, scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = new Vector3(1f, 1f, 1f);

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		internal Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value.x, value.y, value.z); } }

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = parentTransform == null ? new Vector3(1f, 1f, 1f) : parentTransform.lossyScale;
				return new Vector3(s.x * localScl.x, s.y * localScl.y, s.z * localScl.z);
			}
		}

		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		static Vector3 Unscale(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		/// <summary>
		/// The accumulated scale of all ancestors is applied on this transform's own axes before
		/// rotating; Unity applies each parent's scale in that parent's frame, so the two differ
		/// under rotated, non-uniformly scaled parents.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 local) { return position + rotation * Scale(lossyScale, local); }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set
			{
				localPos = parentTransform == null ? value
					: Unscale(Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				List<GameObject> before = gameObject.ActiveTree();
				SetParentRaw(value);
				position = worldPosition;
				rotation = worldRotation;
				localScl = parentTransform == null ? worldScale : Unscale(worldScale, parentTransform.lossyScale);
				if (before.Count == 0) gameObject.Activate();
				else GameObject.Deactivate(before);
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		// This transform and all below it, depth first, in order.
		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform child in children.ToList())
				foreach (Transform t in child.Tree()) yield return t;
		}

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, while Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 f = (worldPosition - position).normalized;
			if (f == Vector3.zero) return;
			Vector3 r = Cross(worldUp, f).normalized;
			Vector3 u = Cross(f, r);
			float trace = r.x + u.y + f.z;
			float x, y, z, w;
			if (trace > 0f)
			{
				float s = 0.5f / Mathf.Pow(trace + 1f, 0.5f);
				w = 0.25f / s; x = (u.z - f.y) * s; y = (f.x - r.z) * s; z = (r.y - u.x) * s;
			}
			else if (r.x > u.y && r.x > f.z)
			{
				float s = 2f * Mathf.Pow(1f + r.x - u.y - f.z, 0.5f);
				w = (u.z - f.y) / s; x = 0.25f * s; y = (u.x + r.y) / s; z = (f.x + r.z) / s;
			}
			else if (u.y > f.z)
			{
				float s = 2f * Mathf.Pow(1f + u.y - r.x - f.z, 0.5f);
				w = (f.x - r.z) / s; x = (u.x + r.y) / s; y = 0.25f * s; z = (f.y + u.z) / s;
			}
			else
			{
				float s = 2f * Mathf.Pow(1f + f.z - r.x - u.y, 0.5f);
				w = (r.y - u.x) / s; x = (f.x + r.z) / s; y = (f.y + u.z) / s; z = 0.25f * s;
			}
			rotation = new Quaternion(x, y, z, w);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	}
}
