// Stand-in for Unity's AudioSource: silent; playing until the clip's length has passed in real time, or until stopped.
using System;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		AudioClip playing;
		float srcDoppler = 1f;
		bool srcLoop;
		float srcMax = 500f;
		float srcMin = 1f;
		float srcPan;
		float srcPitch = 1f;
		float srcVolume = 1f;

		// Playback: position (seconds into the clip) at the real time anchor, and whether it runs or is paused.
		bool running;
		bool paused;
		float position;
		float anchor;
		float oneShotEnd = -1f;

		public AudioClip clip { get { return playing; } set { playing = value; } }
		public float dopplerLevel { get { return srcDoppler; } set { srcDoppler = value; } }
		public bool loop { get { return srcLoop; } set { srcLoop = value; } }
		public float maxDistance { get { return srcMax; } set { srcMax = value; } }
		public float minDistance { get { return srcMin; } set { srcMin = value; } }
		public float pan { get { return srcPan; } set { srcPan = value; } }
		public float volume { get { return srcVolume; } set { srcVolume = value; } }

		public float pitch
		{
			get { return srcPitch; }
			set
			{
				position = Position();
				anchor = Time.realtimeSinceStartup;
				srcPitch = value;
			}
		}

		static float Now { get { return Time.realtimeSinceStartup; } }

		static float Length(AudioClip c) { return c == null ? 0f : c.length; }

		float Position()
		{
			// A negative pitch moves the position forward as a positive one does; in Unity it
			// plays the clip backwards.
			float p = running ? position + (Now - anchor) * Math.Abs(srcPitch) : position;
			float length = Length(playing);
			if (srcLoop && length > 0f) p %= length;
			return p;
		}

		bool MainPlaying
		{
			get
			{
				if (!running || playing == null) return false;
				if (srcLoop) return true;
				return srcPitch != 0f ? Position() < Length(playing) : Length(playing) > 0f;
			}
		}

		public bool isPlaying { get { return MainPlaying || Now < oneShotEnd; } }

		public float time
		{
			get { return running || paused ? Math.Min(Position(), Length(playing)) : 0f; }
			set
			{
				position = Math.Max(0f, value);
				anchor = Now;
			}
		}

		// Plays the clip from the start, or resumes it after Pause.
		public void Play()
		{
			if (!paused) position = 0f;
			paused = false;
			running = playing != null;
			anchor = Now;
		}

		public void Pause()
		{
			if (!running) return;
			position = Position();
			running = false;
			paused = true;
		}

		public void Stop()
		{
			running = false;
			paused = false;
			position = 0f;
			oneShotEnd = -1f;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		/// <summary>
		/// volumeScale is ignored here, while in Unity it scales this shot's volume.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null || srcPitch == 0f) return;
			oneShotEnd = Math.Max(oneShotEnd, Now + clip.length / Math.Abs(srcPitch));
		}
	}
}
