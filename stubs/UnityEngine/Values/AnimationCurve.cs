// Stand-in for Unity's AnimationCurve: values over time, given by keys, read with Evaluate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public class AnimationCurve
	{
		// The keys, in time order, as set in the Inspector (here by the Player).
		internal List<Keyframe> keys = new List<Keyframe>();

		/// <summary>
		/// Evaluate ignores this and key tangents, both of which shape Unity's curve.
		/// </summary>
		public WrapMode postWrapMode = WrapMode.ClampForever;

		public AnimationCurve()
		{
		}

		// Keys from (time, value) pairs: AnimationCurve(0, 0, 1, 1).
		internal AnimationCurve(params float[] timeValuePairs)
		{
			for (int i = 0; i + 1 < timeValuePairs.Length; i += 2)
				keys.Add(new Keyframe(timeValuePairs[i], timeValuePairs[i + 1]));
		}

		public int length { get { return keys.Count; } }

		// The key at index, as curve[index] in Unity.
		public Keyframe this[int index] { get { return keys[index]; } }

		// The value at time, straight lines between keys; before the first key its value, after the last key its value.
		public float Evaluate(float time)
		{
			if (keys.Count == 0)
				return 0f;
			List<Keyframe> k = new List<Keyframe>(keys);
			k.Sort((p, q) => p.time.CompareTo(q.time));
			if (time <= k[0].time)
				return k[0].value;
			Keyframe last = k[k.Count - 1];
			if (time >= last.time)
				return last.value;
			for (int i = 1; i < k.Count; i++)
			{
				Keyframe b = k[i];
				if (time <= b.time)
				{
					Keyframe a = k[i - 1];
					float span = b.time - a.time;
					if (span <= 0f)
						return b.value;
					return a.value + (b.value - a.value) * (time - a.time) / span;
				}
			}
			return last.value;
		}
	}
}
