// Stand-in for the SpriteManager 2 asset (Above and Beyond Software): PackedSprite, a sprite that plays the
// animations set in the Inspector. The frames advance in game time at the animation's frame rate.
using System.Collections.Generic;
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	[SerializeField] List<UVAnimation> animations = new List<UVAnimation>();
	[SerializeField] bool playAnimOnStart;   // plays animations[defaultAnim] at Start
	[SerializeField] int defaultAnim;

	public Vector3 offset;

	UVAnimation cur;
	float rate;
	float elapsed;
	bool playing, paused, hidden;

	void Start()
	{
		if (playAnimOnStart && cur == null) PlayAnim(defaultAnim);
	}

	void Update()
	{
		if (cur == null || !playing || paused || rate <= 0f) return;
		elapsed += Time.deltaTime;
		float frameTime = 1f / rate;
		while (playing && elapsed >= frameTime)
		{
			elapsed -= frameTime;
			if (!cur.Step()) playing = false;
		}
	}

	// Starts the animation from frame 0.
	public void PlayAnim(int index)
	{
		if (animations == null || index < 0 || index >= animations.Count) return;
		Play(animations[index]);
	}

	public void PlayAnim(string name)
	{
		UVAnimation a = Find(name);
		if (a != null) Play(a);
	}

	// Like PlayAnim, but leaves the animation alone when it is already the one playing (the game calls it each frame).
	public void DoAnim(int index)
	{
		if (animations == null || index < 0 || index >= animations.Count) return;
		if (animations[index] != cur || !playing) Play(animations[index]);
	}

	public void DoAnim(string name)
	{
		UVAnimation a = Find(name);
		if (a != null && (a != cur || !playing)) Play(a);
	}

	public UVAnimation GetCurAnim() { return cur; }

	public bool IsAnimating() { return cur != null && playing && !paused; }

	public void SetFramerate(float fps) { rate = fps; }

	public void PauseAnim() { paused = true; }

	public void UnpauseAnim() { paused = false; }

	public void Hide(bool tf)
	{
		hidden = tf;
		Renderer r = renderer;
		if (r != null) r.enabled = !tf;
	}

	void Play(UVAnimation a)
	{
		cur = a;
		a.Reset();
		rate = a.Framerate;
		elapsed = 0f;
		playing = true;
		paused = false;
	}

	UVAnimation Find(string name)
	{
		if (animations == null) return null;
		foreach (UVAnimation a in animations)
			if (a != null && a.name == name) return a;
		return null;
	}
}
