/*
 * Drives a frame-by-frame animation from Update. A subclass calls Init with its frame count. Then,
 * each time more than _ainmDeltaTime seconds have passed, the index advances according to Style
 * and the subclass's UpdateFrame shows that frame. Play restarts from the first frame, and Stop
 * halts the ticking.
 */
using UnityEngine;

public abstract class FrameAnimationBase : MonoBehaviour
{
	public enum State
	{
		Playing,
		Stoped
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public FrameAnimationBase.Style _style = FrameAnimationBase.Style.Loop;

	public bool playAutomatically = true;

	public float _ainmDeltaTime = 0.5f;

	private int mAnimIndex;

	/// <summary>
	/// A value of -1 means Init has not run, and UpdateAnim logs an error instead of advancing.
	/// </summary>
	private int mAnimFrameCount = -1;

	private float mPassTime;

	private FrameAnimationBase.State mState;

	private bool mIsPlayingForward;

	protected void OnEnable()
	{
		// Re-enabling starts over from -1, so the next advance in Once or Loop shows frame 0.
		mAnimIndex = -1;
	}

	protected void Update()
	{
		switch (mState)
		{
		case FrameAnimationBase.State.Playing:
			UpdateAnim();
			break;
		}
	}

	protected void Init(int animFrameCount)
	{
		mAnimFrameCount = animFrameCount;
		if (playAutomatically)
		{
			mState = FrameAnimationBase.State.Playing;
		}
		else
		{
			mState = FrameAnimationBase.State.Stoped;
		}
	}

	protected void UpdateAnim()
	{
		if (mAnimFrameCount < 0)
		{
			Debug.LogError("Method Init() hasn't called !");
		}
		else
		{
			mPassTime += Time.deltaTime;
			if (mPassTime > _ainmDeltaTime)
			{
				mPassTime = 0f;
				// A false return means Once ran out; that tick shows no new frame.
				if (UpdateFrameIndex() && mAnimIndex >= 0 && mAnimIndex < mAnimFrameCount)
				{
					UpdateFrame(mAnimIndex);
				}
			}
		}
	}

	protected bool UpdateFrameIndex()
	{
		switch (_style)
		{
		case FrameAnimationBase.Style.Once:
			mAnimIndex++;
			if (mAnimIndex >= mAnimFrameCount)
			{
				return false;
			}
			break;
		case FrameAnimationBase.Style.Loop:
			mAnimIndex = (mAnimIndex + 1) % mAnimFrameCount;
			break;
		case FrameAnimationBase.Style.PingPong:
			if (mIsPlayingForward)
			{
				mAnimIndex++;
				if (mAnimIndex >= mAnimFrameCount)
				{
					mIsPlayingForward = false;
					// With 4 frames, going forward past frame 3 reaches 4, so the index steps back
					// to 2 and frame 3 is not shown twice in a row.
					mAnimIndex -= 2;
					return true;
				}
			}
			else
			{
				mAnimIndex--;
				if (mAnimIndex < 0)
				{
					mIsPlayingForward = true;
					// Going backward past frame 0 lands on 1, so frame 0 is also not shown twice
					// in a row.
					mAnimIndex += 2;
					return true;
				}
			}
			break;
		}
		return true;
	}

	public abstract void UpdateFrame(int ainmIndex);

	public void Play()
	{
		mAnimIndex = -1;
		mIsPlayingForward = true;
		mState = FrameAnimationBase.State.Playing;
	}

	public void Stop()
	{
		mState = FrameAnimationBase.State.Stoped;
	}
}
