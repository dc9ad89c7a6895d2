/*
 * Plays a chain of scale tweens on a target while the object is pressed and snaps it back on
 * release. A press calls StatAnim, which plays the first Process. Each tween's finish callback,
 * PlayNext, advances _curIndex and plays the next one until the list runs out or EndAnim sets
 * _isStop. Each step scales relative to _oriScale, which Start records, so the steps do not
 * multiply on top of each other.
 */
using System;
using UnityEngine;

public class DlgButtonScale : MonoBehaviour
{
	[Serializable]
	public class Process
	{
		public float toScale;
		public float time;
	}

	public Transform tweenTarget;
	public DlgButtonScale.Process[] processes;

	private Vector3 mScale;
	private bool mStarted;
	private TweenScale tweenScale;
	private int _curIndex;
	private bool _isStop;
	private Vector3 _oriScale;

	private void Start()
	{
		if (!mStarted)
		{
			mStarted = true;
			if (tweenTarget == null)
			{
				tweenTarget = base.transform;
			}
			mScale = tweenTarget.localScale;
		}
		_oriScale = tweenTarget.localScale;
	}

	private void OnDisable()
	{
		if (mStarted && tweenTarget != null)
		{
			TweenScale component = tweenTarget.GetComponent<TweenScale>();
			if (component != null)
			{
				// Puts back the scale recorded on the first Start and halts the tween, so a
				// disabled button is not left part-way through a scale.
				component.value = mScale;
				component.enabled = false;
			}
		}
	}

	private void OnPress(bool isPressed)
	{
		if (enabled)
		{
			if (!mStarted)
			{
				// OnPress can arrive before Start has run; calling it here fills in tweenTarget
				// and the recorded scales first.
				this.Start();
			}
			if (isPressed)
			{
				StatAnim();
			}
			else
			{
				EndAnim();
			}
		}
	}

	public void StatAnim()
	{
		_isStop = false;
		if (processes != null && processes.Length > 0)
		{
			_curIndex = 0;
			PlayProcess(_curIndex);
		}
	}

	public void EndAnim()
	{
		_isStop = true;
		tweenTarget.localScale = _oriScale;
		if (tweenScale != null)
		{
			tweenScale.enabled = false;
		}
		_curIndex = -1;
	}

	private void PlayProcess(int index)
	{
		if (!_isStop)
		{
			if (index < processes.Length)
			{
				PlayProcess(processes[index]);
			}
		}
	}

	private void PlayProcess(DlgButtonScale.Process process)
	{
		SetScaleAnim(tweenTarget.gameObject, process.toScale, process.time);
	}

	public void SetScaleAnim(GameObject go, float toScale, float playTime)
	{
		tweenScale = UEMonoTools.GetOrAddComponent<TweenScale>(go);
		tweenScale.tweenGroup = -1;
		tweenScale.enabled = true;
		tweenScale.method = UITweener.Method.EaseOut;
		tweenScale.from = go.transform.localScale;
		// With _oriScale (1,1,1) and toScale 1.2, the tween heads to (1.2,1.2,1.2) from wherever
		// the previous step left the target.
		tweenScale.to = _oriScale * toScale;
		tweenScale.delay = 0f;
		tweenScale.duration = playTime;
		tweenScale.eventReceiver = gameObject;
		tweenScale.SetOnFinished(new EventDelegate.Callback(PlayNext));
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
	}

	public void PlayNext()
	{
		_curIndex++;
		PlayProcess(_curIndex);
	}
}
