/*
 * Plays an experience-gain popup as a chain of stages that Tick advances through flags. PlayTween
 * shows the gain label, which counts up from half of the gain to the full amount. After _waitTime
 * seconds a hide tween runs and calls EffectFly, which sends an effect along a bezier curve toward
 * the bar's fill point. Once _bezierDuration has passed, the shared progress slider fills by the
 * gain, rolling over levels using per-level need_exp from config. A final hide tween then calls
 * FinishPlay.
 */
using UnityEngine;

public class DlgLargeExp : DlgChild, UETipTweenMan.ITipTween
{
	public DlgLargeExp()
	{
		this.mDelExp = 0f;
		this.mCurExp = 0f;
		this.IsPlaying = false;
		this.mLabeNeedTick = false;
		this.mStart = 0f;
		this.mEnd = 0f;
		this.mStep = 0f;
		this.mProgressTick = false;
		this.mStartExp = 0f;
		this.mStepExp = 0f;
		this.CurLevelNeedExp = 0L;
		this.mLevel = 0;
		this.mFlying = false;
		this.mIsRight = true;
		this.mIsPlaying31Group = false;
		this.mWaitBegin = false;
		this.mCurWaitTime = UETimeUtil.GetMilliSecond();
	}

	public override void OnInit()
	{
		base.OnInit();
		this.Hide();
		// mDataType is stored so GetCurLevelNeedExp reads need_exp only when the fetched config
		// has the expected type.
		this.mLevelUpExp = (PLAYER_LEVELEXP_CONFIG)UEGlobal.GetDataMan().GetData(385U, ID_SPACE.ID_SPACE_CONFIG, out this.mDataType);
		this.mFlyBegin = UETimeUtil.GetMilliSecond();
		UIManager uiman = UEGlobal.GetUIMan();
		if (uiman != null && this._effectStars != null && this._effectStartLoad != null)
		{
			uiman.AddEffect(this._effectStars, this._effectStartLoad.transform, null, null, -1);
		}
		this._effectStartLoad.SetActive(false);
	}

	public override void OnShow()
	{
		base.OnShow();
		this._effectStartLoad.SetActive(false);
		if (null != this.SpeedUpNode)
		{
			this.SpeedUpNode.SetActive(false);
		}
	}

	/// <summary>
	/// Indexes player_levels directly by level, and leaves CurLevelNeedExp unchanged when the
	/// config is missing or mistyped.
	/// </summary>
	public void GetCurLevelNeedExp(int level)
	{
		if (this.mLevelUpExp != null && this.mDataType == DATA_TYPE.DT_PLAYER_LEVELEXP_CONFIG)
		{
			this.CurLevelNeedExp = this.mLevelUpExp.player_levels[level].need_exp;
		}
	}

	public void PlayTween(IncExp inc, Vector3 pos)
	{
		this.IsPlaying = true;
		this.mCurCmd = inc;
		this.mLevel = inc.curLevel;
		this.mCurExp = (float)inc.curExp;
		this.mDelExp = (float)inc.expInc;
		// The label starts at half the gain. With expInc 100 it counts from 50 to 100 over
		// _labelIncDuration seconds.
		this.LabelBeginInc(this.mCurCmd.expInc / 2L, this.mCurCmd.expInc, this._labelIncDuration);
		bool flag = (!(UEGlobal.GetHostPlayer() != null)) ? false : UEGlobal.GetHostPlayer().IsInExpSpeedUp();
		this.mAddExpPer = UEGlobal.GetHostPlayerExpRatio();
		// Estimates the bonus part of the label value from mStart, which LabelBeginInc has just
		// set. With ratio 1.5 and mStart 50, floor(50 / 1.5 * 0.5) gives 16. The speed-up node
		// shows only when the player is sped up and this bonus is positive.
		int num = (this.mAddExpPer != 0f) ? Mathf.FloorToInt(this.mStart / this.mAddExpPer * (this.mAddExpPer - 1f)) : 0;
		if (null != this.SpeedUpNode)
		{
			this.SpeedUpNode.SetActive(flag && num > 0);
		}
		UEUITools.PlayTween(this, this.TweenGroupTaskExp, true, null, false);
		this.GetCurLevelNeedExp(this.mLevel);
		if (this.mExpProgress == null)
		{
			DlgExpProgress dialog = UEGlobal.GetUIMan().GetDialog<DlgExpProgress>();
			if (dialog != null)
			{
				this.mExpProgress = dialog.ExpProgress;
			}
		}
		if (this.mExpProgress != null)
		{
			this.mExpProgress.value = this.mCurExp / (float)this.CurLevelNeedExp;
		}
	}

	/// <summary>
	/// The step is a per-second rate that Tick multiplies by deltaTime. For example, going from 50
	/// to 100 over 2 seconds gives 25 per second.
	/// </summary>
	public void LabelBeginInc(float start, float end, float times)
	{
		this.mStart = start;
		this.mEnd = end;
		this.mStep = (end - start) / times;
		this.mLabeNeedTick = true;
	}

	/// <summary>
	/// Maps the slider value 0..1 across the foreground width, centered and offset by the bottom
	/// anchor. A value of 0.75 with width 400 gives x = 100 plus the anchor x. The position is zero
	/// when there is no slider.
	/// </summary>
	private Vector3 GetEffectLocalPos()
	{
		if (this.mExpProgress != null)
		{
			return new Vector3((this.mExpProgress.value - 0.5f) * (float)this.mExpProgress.foregroundWidget.width + this._bottomAnchor.transform.localPosition.x, this._bottomAnchor.transform.localPosition.y + this.mExpProgress.transform.localPosition.y, 0f);
		}
		return Vector3.zero;
	}

	public void EffectFly()
	{
		this._effectStartLoad.SetActive(true);
		this._effectStartLoad.transform.position = this._positionLoad.position;
		this._effectEndLoad.transform.localPosition = this.GetEffectLocalPos();
		// A zero target is treated as no slider, so the effect is hidden.
		if (this.GetEffectLocalPos() == Vector3.zero)
		{
			this._effectStartLoad.SetActive(false);
		}
		Vector3 position = this._effectStartLoad.transform.position;
		Vector3 position2 = this._effectEndLoad.transform.position;
		Vector3 vector = position2 - position;
		// The first control point lies halfway along x at the start height, and the second at the
		// end x halfway along y, which bends the flight path.
		Vector3 controlPos = new Vector3(0.5f * vector.x + position.x, position.y, 0f);
		Vector3 controlPos2 = new Vector3(position2.x, position.y + 0.5f * vector.y, 0f);
		UEUITools.MoveOnRandomBezier(this._effectStartLoad, position, position2, controlPos, controlPos2, this._bezierDuration, 0f, iTween.EaseType.linear);
		this.mFlyBegin = UETimeUtil.GetMilliSecond();
		this.mFlying = true;
		this.mIsPlaying31Group = false;
	}

	public void StartProgressInc()
	{
		this.GetCurLevelNeedExp(this.mLevel);
		// Spreads the whole gain evenly over _progressIncDuration seconds.
		this.mStepExp = this.mDelExp / this._progressIncDuration;
		this.mProgressTick = true;
	}

	protected override void Tick()
	{
		base.Tick();
		if (this.mLabeNeedTick)
		{
			if (this._labelSlideHide == null || this._effectStartLoad == null || this._effectEndLoad == null || this._labelSlideHide == null)
			{
				return;
			}
			// The label advances with clamping to mEnd, and the tick after it reaches mEnd starts
			// the wait stage.
			if (this.mStart < this.mEnd)
			{
				this.mStart += this.mStep * Time.deltaTime;
				if (this.mStart > this.mEnd)
				{
					this.mStart = this.mEnd;
				}
			}
			else
			{
				this.mLabeNeedTick = false;
				this.mWaitBegin = true;
				this.mCurWaitTime = UETimeUtil.GetMilliSecond();
			}
			this._expLabel.text = "EXP+" + ((int)this.mStart).ToString();
			if (0f < this.mAddExpPer && null != this.SpeedExpLabel)
			{
				int num = Mathf.FloorToInt(this.mStart / this.mAddExpPer * (this.mAddExpPer - 1f));
				if (num > 0)
				{
					this.SpeedExpLabel.text = "+" + num.ToString();
				}
				else
				{
					this.SpeedExpLabel.text = string.Empty;
				}
			}
		}
		if ((long)UETimeUtil.GetMilliSecond() - this.mCurWaitTime > this._waitTime * 1000f && this.mWaitBegin)
		{
			this.mWaitBegin = false;
			this._effectStartLoad.transform.position = this._positionLoad.position;
			this._effectStartLoad.SetActive(true);
			// Tween group 31 calls EffectFly when it finishes, and until then mIsPlaying31Group
			// keeps the effect pinned at _positionLoad.
			UEUITools.PlayTween(this, this.TweenGroupExpHide, true, "EffectFly", false);
			this.mIsPlaying31Group = true;
		}
		if ((float)(UETimeUtil.GetMilliSecond() - this.mFlyBegin) > this._bezierDuration * 1000f && this.mFlying)
		{
			this.StartProgressInc();
			this.mFlying = false;
		}
		if (this.mProgressTick)
		{
			if (this.mExpProgress == null)
			{
				this.FinishPlay();
				return;
			}
			// mStartExp tracks how much gain has been added, and mCurExp tracks the bar within the
			// current level. On reaching the level requirement the bar wraps. With need 100, a
			// step from 95 to 103 leaves 3 and raises the level. The stage ends once the full gain
			// has been added.
			if (this.mStartExp < this.mDelExp && this.mCurExp < (float)this.CurLevelNeedExp)
			{
				this.mStartExp += this.mStepExp * Time.deltaTime;
				this.mCurExp += this.mStepExp * Time.deltaTime;
				if (this.mStartExp > this.mDelExp)
				{
					// Trims any overshoot. With a gain of 100, if mStartExp reaches 104, then 4 is
					// taken back off mCurExp.
					this.mCurExp = this.mCurExp - this.mStartExp + this.mDelExp;
				}
				if (this.mCurExp >= (float)this.CurLevelNeedExp)
				{
					this.mCurExp -= (float)this.CurLevelNeedExp;
					this.mLevel++;
					this.GetCurLevelNeedExp(this.mLevel);
				}
			}
			else
			{
				this.mProgressTick = false;
				// Reset so the next PlayTween starts counting from zero.
				this.mStartExp = 0f;
				UEUITools.PlayTween(this, this.TweenGroupHide, true, "FinishPlay", false);
			}
			// The effect rides the fill edge of the bar each frame.
			this._effectStartLoad.transform.localPosition = this.GetEffectLocalPos();
			this.mExpProgress.value = this.mCurExp / (float)this.CurLevelNeedExp;
		}
		if (this.mIsPlaying31Group)
		{
			this._effectStartLoad.transform.position = this._positionLoad.position;
		}
	}

	/// <summary>
	/// Also runs directly from Tick when no progress slider is found, and hides DlgCommonExp as
	/// well.
	/// </summary>
	public void FinishPlay()
	{
		this.IsPlaying = false;
		this._effectStartLoad.SetActive(false);
		this.Hide();
		UEGlobal.GetUIMan().HideDialog<DlgCommonExp>();
	}

	public float GetNextTipTime()
	{
		return this.NextTipTime;
	}

	/// <summary>
	/// These tween group ids are passed to UEUITools.PlayTween for the show, the label hide before
	/// the flight, and the final hide.
	/// </summary>
	public int TweenGroupTaskExp = 30;

	public int TweenGroupExpHide = 31;

	public int TweenGroupHide = 32;

	public float NextTipTime = 1f;

	public float _labelIncDuration;

	public float _bezierDuration;

	public float _progressIncDuration;

	public GameObject _bottomAnchor;

	public Transform _positionLoad;

	public TweenPosition _labelSlideHide;

	public UILabel _expLabel;

	public UIPanel _expPanel;

	public Transform _bgLoad;

	private UISlider mExpProgress;

	public GameObject _effectStartLoad;

	public GameObject _effectEndLoad;

	public GameObject SpeedUpNode;

	public UILabel SpeedExpLabel;

	public string _effectStars;

	private PLAYER_LEVELEXP_CONFIG mLevelUpExp;

	private DATA_TYPE mDataType;

	private int mLevel;

	private float mDelExp;

	private float mCurExp;

	public long CurLevelNeedExp;

	public bool IsPlaying;

	private bool mIsPlaying31Group;

	private bool mLabeNeedTick;

	private float mStart;

	private float mEnd;

	private float mStep;

	private bool mWaitBegin;

	public float _waitTime;

	private long mCurWaitTime;

	private uint mFlyBegin;

	private bool mFlying;

	private bool mProgressTick;

	private float mStartExp;

	private float mStepExp;

	private Vector3 mFrontLoc;

	private bool mIsRight;

	private IncExp mCurCmd;

	private float mAddExpPer;
}
