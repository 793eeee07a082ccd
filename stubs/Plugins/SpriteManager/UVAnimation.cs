// Stand-in for the SpriteManager 2 asset (Above and Beyond Software): UVAnimation, one named animation of a
// PackedSprite. Its frames are art; here an animation is a frame count, a frame rate and a loop count.
using System;
using UnityEngine;

[Serializable]
public class UVAnimation
{
	public string name;
	[SerializeField] int frameCount = 1;
	[SerializeField] float framerate = 15f;
	[SerializeField] int loopCycles;   // 0 plays once, n plays n more times, -1 loops forever

	[NonSerialized] int curFrame;
	[NonSerialized] int loopsDone;

	internal int FrameCount { get { return frameCount < 1 ? 1 : frameCount; } }
	internal float Framerate { get { return framerate; } }

	internal void Reset()
	{
		curFrame = 0;
		loopsDone = 0;
	}

	// Moves to the next frame; false once the animation has played through (it stays on its last frame).
	internal bool Step()
	{
		if (curFrame + 1 < FrameCount)
		{
			curFrame++;
			return true;
		}
		if (loopCycles < 0 || loopsDone < loopCycles)
		{
			loopsDone++;
			curFrame = 0;
			return true;
		}
		return false;
	}

	public int GetCurPosition() { return curFrame; }
}
