/*
 * Drives the in-instance timer and star-goal panel from the current dungeon held by UEGlobal.
 * OnShow picks an INSTANCE_TYPE from the dungeon type and calls SetInstanceInfo, or SetSpecialInfo
 * for a chaos maze map. SetInstanceInfo loads the template's evaluation entries into
 * ConfigEvaEntry and binds entry k to row k of _tweens, tweeners, _slider, _starname and
 * _starvalue. Tick then polls the dungeon's UsedTime: dungeons count down the time-limit goal and
 * the clearance time, and the other timed types count down CountDownTime until zero. DyingTimeInc
 * and UpdateDamageRatio refresh their rows between ticks, and ShowResult plays a star for each
 * goal met.
 */
using UnityEngine;

public class DlgInstanceTime : DlgChild
{
	/// <summary>
	/// Tick only works in NORMAL; reaching DUNGEON_SUCCESS stops all ticking until SetInstanceInfo
	/// or SetSpecialInfo sets NORMAL again.
	/// </summary>
	public enum DUNGEON_STATE
	{
		NORMAL,
		DUNGEON_SUCCESS
	}

	/// <summary>
	/// Chosen by OnShow from the dungeon type; it selects the Tick branch, which countdown label
	/// and exit button are visible, and which confirmation text the exit button shows.
	/// </summary>
	public enum INSTANCE_TYPE
	{
		DUNGEON,
		ARENA,
		INVADER,
		LEAGUE_WAR,
		BATTLE,
		ARENA3V3,
		CHAOSWAR,
		HOME_HOUSE,
		TOWER,
		CHAOSMAZE,
		PLAYERTRANSFORM,
		APOCALYPSE_MAZE
	}

	/// <summary>
	/// Played on first open only while both first-play flags on the dungeon are set; reset and
	/// stopped when the dying allowance reaches _dyingWaringTime.
	/// </summary>
	public UIPlayTween _OpenTween;

	/// <summary>
	/// Only elements 1 and 2 are used; element 2 is the clearance warning, played once when
	/// UsedTime comes within _warningTime seconds of LastLimit.
	/// </summary>
	public UIPlayTween[] _passTween;

	/// <summary>
	/// Seconds of lead time for both the time-limit goal warning and the clearance warning.
	/// </summary>
	public int _warningTime;

	/// <summary>
	/// BuffTimes value at which the dying row's warning tween plays.
	/// </summary>
	public int _dyingWaringTime;

	/// <summary>
	/// One row per evaluation entry, filled in OnInit from _tween2 and _tween3. Inside a row,
	/// element 0 plays in ShowResult when the goal is met, element 1 plays when the goal is lost,
	/// and element 2 is the warning.
	/// </summary>
	private UIPlayTween[][] _tweens = new UIPlayTween[2][];

	public UIPlayTween[] _tween2;

	public UIPlayTween[] _tween3;

	/// <summary>
	/// Active only for the DUNGEON type.
	/// </summary>
	public GameObject _dungeonGrade;

	/// <summary>
	/// Shows the share of LastLimit still left, from 1 down to 0.
	/// </summary>
	public UISlider _clearanceSlider;

	public DlgButton _exitInstanceBtn;

	public UILabel _timeLabel;

	/// <summary>
	/// Countdown for the non-dungeon types; its parent object is what gets shown or hidden.
	/// </summary>
	public UILabel _arenaleftTime;

	/// <summary>
	/// _slider, _starname and _starvalue are indexed by the same row k as ConfigEvaEntry.
	/// </summary>
	public UISlider[] _slider;

	public UILabel[] _starname;

	public UILabel[] _starvalue;

	/// <summary>
	/// Percentage threshold taken from the damage entry's eva_param; ShowResult counts the goal met
	/// at or above it.
	/// </summary>
	public int DamageRatioLimit;

	/// <summary>
	/// Activated only on damage rows, where the scrollbar value marks the threshold on the slider.
	/// </summary>
	public UIScrollBar[] _scrollbars;

	public UISprite[] _scrollForegrounds;

	/// <summary>
	/// Copies of the template's evaluation type and parameter per row; FindStarIndex searches it to
	/// find which row holds a goal type.
	/// </summary>
	private DYNAMIC_INSTANCE_CONFIG.EvaEntry[] ConfigEvaEntry = new DYNAMIC_INSTANCE_CONFIG.EvaEntry[2];

	/// <summary>
	/// Refreshed from the dungeon on every NORMAL tick; ShowResult compares the last value against
	/// GradeLimit.
	/// </summary>
	public float UsedTime;

	/// <summary>
	/// Clearance time in seconds, from the template's last_seconds.
	/// </summary>
	public float LastLimit;

	/// <summary>
	/// Seconds allowed for the time-limit goal.
	/// </summary>
	public float GradeLimit;

	public int RealDamageRatio;

	/// <summary>
	/// Ratio before the latest UpdateDamageRatio call, used to detect a drop from at-or-above the
	/// limit to below it.
	/// </summary>
	private int preDamageRatio;

	/// <summary>
	/// True from setup of a time-limit row until the first tick after UsedTime reaches GradeLimit.
	/// </summary>
	public bool IsGradeCounting;

	/// <summary>
	/// Group id that child tweeners of dying and damage rows are moved into, taking them out of the
	/// row's warning group.
	/// </summary>
	private const int newid = 62;

	/// <summary>
	/// Current group id of the children under tweeners[k][1] and [2]; ChangeGOTweenerGroupID
	/// renames from this value, so it must be updated after each rename.
	/// </summary>
	private int[] groupid = new int[2];

	/// <summary>
	/// Animation groups on this dialog's own object: the notify group plays once at 10 seconds
	/// left, and both groups are reset on setup.
	/// </summary>
	public int pvpCntNotifyAniGroupId = 41;

	public int pvpCntResetAniGroupId = 42;

	protected DUNGEON_STATE mState;

	protected INSTANCE_TYPE mType;

	/// <summary>
	/// Template already set up; SetInstanceInfo returns early on a match, and OnHide clears it so
	/// the next show reloads.
	/// </summary>
	protected int mTempID;

	/// <summary>
	/// Whole seconds left to LastLimit for dungeons, or the dungeon's CountDownTime for the other
	/// timed types.
	/// </summary>
	protected int second;

	protected int gradeSecond;

	private bool needTickSevereTime;

	/// <summary>
	/// One-shot flags so each warning tween starts only once per setup.
	/// </summary>
	private bool PlayedPassWarning;

	private bool PlayedFastWarning;

	private bool PlayedArenaWarning;

	/// <summary>
	/// Last values turned into text, so labels are rebuilt only when the whole second changes.
	/// </summary>
	private int mLastToStringGradeSecond = -1;

	private int mLastToStringSecond = -1;

	/// <summary>
	/// Objects whose child UITweeners are restyled and regrouped per goal type; tweeners mirrors
	/// the row layout of _tweens.
	/// </summary>
	public GameObject[] tweener2 = new GameObject[2];

	public GameObject[] tweener3 = new GameObject[2];

	private GameObject[][] tweeners = new GameObject[2][];

	/// <summary>
	/// Keeps OnShow from running setup again while the dialog stays shown.
	/// </summary>
	public bool DungeonOpened;

	/// <summary>
	/// Remaining dying allowance, SevereTimeLimit minus dying times; DyingTimeInc lowers it by one
	/// per call.
	/// </summary>
	public int BuffTimes
	{
		get;
		set;
	}

	public int SevereTimeLimit
	{
		get;
		set;
	}

	/// <summary>
	/// Wires each row to its tweens and hides all threshold markers before any template is known.
	/// </summary>
	public override void OnInit()
	{
		base.OnInit();
		if (_exitInstanceBtn != null)
		{
			_exitInstanceBtn.SetOnClickCallback(ExitInstanceBtnOnClick);
		}
		_timeLabel.text = string.Empty;
		needTickSevereTime = true;
		PlayedPassWarning = false;
		PlayedFastWarning = false;
		DungeonOpened = false;
		PlayedArenaWarning = false;
		if (_tweens == null)
		{
			_tweens = new UIPlayTween[2][];
		}
		// Row 0 is _tween2 and row 1 is _tween3, matching config entries 0 and 1.
		_tweens[0] = _tween2;
		_tweens[1] = _tween3;
		if (tweeners == null)
		{
			tweeners = new GameObject[2][];
		}
		tweeners[0] = tweener2;
		tweeners[1] = tweener3;
		if (ConfigEvaEntry == null)
		{
			ConfigEvaEntry = new DYNAMIC_INSTANCE_CONFIG.EvaEntry[2];
		}
		// Fresh entries so FindStarIndex can read eva_type before any template has been loaded.
		for (int i = 0; i < ConfigEvaEntry.Length; i++)
		{
			ConfigEvaEntry[i] = new DYNAMIC_INSTANCE_CONFIG.EvaEntry();
		}
		RealDamageRatio = 0;
		if (_scrollbars != null)
		{
			for (int j = 0; j < _scrollbars.Length; j++)
			{
				if (_scrollbars[j] != null)
				{
					_scrollbars[j].gameObject.SetActive(false);
				}
			}
		}
		if (_scrollForegrounds != null)
		{
			for (int k = 0; k < _scrollForegrounds.Length; k++)
			{
				if (_scrollForegrounds[k] != null)
				{
					_scrollForegrounds[k].gameObject.SetActive(false);
				}
			}
		}
		if (groupid == null)
		{
			groupid = new int[2];
		}
		// Seeds each row's group id from its warning tween; this must happen before
		// SetInstanceInfo, which renames children whose group equals this id.
		if (CheckCrossArrayIsValid(_tweens, 0, 2))
		{
			groupid[0] = _tweens[0][2].tweenGroup;
		}
		if (CheckCrossArrayIsValid(_tweens, 1, 2))
		{
			groupid[1] = _tweens[1][2].tweenGroup;
		}
	}

	/// <summary>
	/// Does nothing without a dungeon. For each timed type, a CountDownTime of 0 hides the dialog
	/// instead of setting it up.
	/// </summary>
	public override void OnShow()
	{
		base.OnShow();
		if (UEGlobal.GetDungeon() == null)
		{
			return;
		}
		if (!DungeonOpened)
		{
			switch (UEGlobal.GetDungeon().GetDungeonType())
			{
			case UEDungeon.DUNGEON_TYPE.SINGLE:
			case UEDungeon.DUNGEON_TYPE.TEAM:
				SetInstanceInfo((int)UEGlobal.GetDungeon().CurTemplID, UEGlobal.GetDungeon().CountDownTime, UEGlobal.GetDungeon().DyingTimes, INSTANCE_TYPE.DUNGEON);
				DungeonOpened = true;
				// The open tween plays only if neither the dying nor the time-limit goal has been
				// lost yet in this dungeon; otherwise it is reset without playing. Both branches
				// redraw the dying and damage rows from current values.
				if (UEGlobal.GetDungeon().is_dyingTween_First_Play && UEGlobal.GetDungeon().is_FastTween_First_Play)
				{
					_OpenTween.ResetTween(true, false, false);
					_OpenTween.Play(true, false, false);
					ShowDyingTimes();
					UpdateDamageRatio(RealDamageRatio);
				}
				else
				{
					_OpenTween.ResetTween(false, false, false);
					ShowDyingTimes();
					UpdateDamageRatio(RealDamageRatio);
				}
				break;
			case UEDungeon.DUNGEON_TYPE.PVP:
				if (UEGlobal.GetDungeon().CountDownTime > 0)
				{
					SetInstanceInfo((int)UEGlobal.GetDungeon().CurTemplID, UEGlobal.GetDungeon().CountDownTime, UEGlobal.GetDungeon().DyingTimes, INSTANCE_TYPE.ARENA);
					DungeonOpened = true;
				}
				else
				{
					Hide();
				}
				break;
			case UEDungeon.DUNGEON_TYPE.TOWER:
				if (UEGlobal.GetDungeon().CountDownTime > 0)
				{
					SetInstanceInfo((int)UEGlobal.GetDungeon().CurTemplID, UEGlobal.GetDungeon().CountDownTime, UEGlobal.GetDungeon().DyingTimes, INSTANCE_TYPE.TOWER);
					DungeonOpened = true;
				}
				else
				{
					Hide();
				}
				break;
			case UEDungeon.DUNGEON_TYPE.ARENA3V3:
				if (UEGlobal.GetDungeon().CountDownTime > 0)
				{
					SetInstanceInfo((int)UEGlobal.GetDungeon().CurTemplID, UEGlobal.GetDungeon().CountDownTime, UEGlobal.GetDungeon().DyingTimes, INSTANCE_TYPE.ARENA3V3);
					DungeonOpened = true;
				}
				else
				{
					Hide();
				}
				break;
			case UEDungeon.DUNGEON_TYPE.BATTLE:
				if (UEGlobal.GetDungeon().CountDownTime > 0)
				{
					SetInstanceInfo((int)UEGlobal.GetDungeon().CurTemplID, UEGlobal.GetDungeon().CountDownTime, UEGlobal.GetDungeon().DyingTimes, INSTANCE_TYPE.BATTLE);
					DungeonOpened = true;
				}
				else
				{
					Hide();
				}
				break;
			case UEDungeon.DUNGEON_TYPE.CHAOS_WAR:
				if (UEGlobal.GetDungeon().CountDownTime > 0)
				{
					SetInstanceInfo((int)UEGlobal.GetDungeon().CurTemplID, UEGlobal.GetDungeon().CountDownTime, UEGlobal.GetDungeon().DyingTimes, INSTANCE_TYPE.CHAOSWAR);
					DungeonOpened = true;
				}
				else
				{
					Hide();
				}
				break;
			case UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM:
				if (UEGlobal.GetDungeon().CountDownTime > 0)
				{
					SetInstanceInfo((int)UEGlobal.GetDungeon().CurTemplID, UEGlobal.GetDungeon().CountDownTime, UEGlobal.GetDungeon().DyingTimes, INSTANCE_TYPE.PLAYERTRANSFORM);
					DungeonOpened = true;
				}
				else
				{
					Hide();
				}
				break;
			// The home house is set up whatever its CountDownTime, and Tick has no case for it, so
			// nothing counts down.
			case UEDungeon.DUNGEON_TYPE.HOME_HOUSE:
				SetInstanceInfo((int)UEGlobal.GetDungeon().CurTemplID, UEGlobal.GetDungeon().CountDownTime, UEGlobal.GetDungeon().DyingTimes, INSTANCE_TYPE.HOME_HOUSE);
				DungeonOpened = true;
				break;
			case UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE:
				if (UEGlobal.GetDungeon().CountDownTime > 0)
				{
					SetInstanceInfo((int)UEGlobal.GetDungeon().CurTemplID, UEGlobal.GetDungeon().CountDownTime, UEGlobal.GetDungeon().DyingTimes, INSTANCE_TYPE.APOCALYPSE_MAZE);
					DungeonOpened = true;
				}
				else
				{
					Hide();
				}
				break;
			// Any other dungeon type is shown only on a chaos maze map, with no template, and is
			// hidden otherwise.
			default:
				if (UEPlayerUtil.IsHostInChaosMazeMap())
				{
					SetSpecialInfo(0, 0u, 0u, INSTANCE_TYPE.CHAOSMAZE);
					DungeonOpened = true;
				}
				else
				{
					Hide();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Clearing mTempID and DungeonOpened makes the next show run full setup even for the same
	/// template.
	/// </summary>
	public override void OnHide()
	{
		base.OnHide();
		mTempID = 0;
		DungeonOpened = false;
	}

	protected override void Tick()
	{
		// Once a countdown reaches zero, ticking stops entirely.
		if (UEGlobal.GetDungeon() == null || mState == DUNGEON_STATE.DUNGEON_SUCCESS)
		{
			return;
		}
		if (mState == DUNGEON_STATE.NORMAL)
		{
			UsedTime = UEGlobal.GetDungeon().UsedTime;
			switch (mType)
			{
			case INSTANCE_TYPE.DUNGEON:
			{
				int starIndex = FindStarIndex(DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_TIME_LIMIT);
				if (starIndex >= 0 && starIndex < _tweens.Length)
				{
					// On the first tick past GradeLimit for this dungeon, the warning stops, the
					// loss tween plays, and the row is zeroed. The dungeon flag is then cleared,
					// so a later setup only resets the loss tween instead of replaying it.
					if (IsGradeCounting && UsedTime >= GradeLimit)
					{
						if (UEGlobal.GetDungeon().is_FastTween_First_Play)
						{
							if (CheckCrossArrayIsValid(_tweens, starIndex, 2) && CheckCrossArrayIsValid(_tweens, starIndex, 1))
							{
								_tweens[starIndex][2].StopAll(false);
								_tweens[starIndex][1].ResetTween(true, false, false);
								_tweens[starIndex][1].Play(true, false, false);
							}
							if (CheckArrayIsValid(_starvalue, starIndex))
							{
								_starvalue[starIndex].text = "00:00";
							}
							if (CheckArrayIsValid(_slider, starIndex))
							{
								_slider[starIndex].value = 0f;
							}
							IsGradeCounting = false;
							UEGlobal.GetDungeon().is_FastTween_First_Play = false;
						}
						else if (CheckCrossArrayIsValid(_tweens, starIndex, 1))
						{
							_tweens[starIndex][1].ResetTween(false, false, false);
						}
					}
					else
					{
						// Fires once in the warning window; for example, with _warningTime 10 and
						// GradeLimit 120 it plays while UsedTime is in [110, 120).
						if (UsedTime + (float)_warningTime >= GradeLimit && !PlayedFastWarning)
						{
							if (UsedTime < GradeLimit)
							{
								if (CheckCrossArrayIsValid(_tweens, starIndex, 2))
								{
									_tweens[starIndex][2].ResetTween(true, false, false);
									_tweens[starIndex][2].Play(true, false, false);
								}
								PlayedFastWarning = true;
							}
						}
						else if (UsedTime >= GradeLimit && CheckCrossArrayIsValid(_tweens, starIndex, 1))
						{
							_tweens[starIndex][1].ResetTween(false, false, false);
						}
						// Truncated to whole seconds: GradeLimit 120 with UsedTime 45.7 gives 74,
						// and the label only updates when this value changes.
						int gradeLeft = (int)(GradeLimit - UsedTime);
						if (gradeLeft != gradeSecond)
						{
							gradeSecond = gradeLeft;
							UpdateGradeTime();
						}
					}
				}
				// After LastLimit passes, the clearance label and slider stop updating.
				if (!(UsedTime < LastLimit))
				{
					break;
				}
				if (UsedTime + (float)_warningTime >= LastLimit && !PlayedPassWarning)
				{
					_passTween[2].ResetTween(true, false, false);
					_passTween[2].Play(true, false, false);
					PlayedPassWarning = true;
				}
				// LastLimit 600 with UsedTime 12.3 gives 587.
				int secondsLeft = (int)(LastLimit - UsedTime);
				if (secondsLeft != second)
				{
					second = secondsLeft;
					UpdateSecTime();
				}
				break;
			}
			case INSTANCE_TYPE.ARENA:
			case INSTANCE_TYPE.BATTLE:
			case INSTANCE_TYPE.ARENA3V3:
			case INSTANCE_TYPE.CHAOSWAR:
			case INSTANCE_TYPE.TOWER:
			case INSTANCE_TYPE.CHAOSMAZE:
			case INSTANCE_TYPE.PLAYERTRANSFORM:
			case INSTANCE_TYPE.APOCALYPSE_MAZE:
			{
				// Left time is CountDownTime minus UsedTime, truncated; for example, 300 - 290.4
				// gives 9, which is within the 10-second notify threshold.
				second = (int)UEGlobal.GetDungeon().CountDownTime;
				int leftTime = (int)((float)second - UsedTime);
				if (!PlayedArenaWarning && leftTime <= 10)
				{
					UEUITools.PlayTween(base.gameObject, pvpCntNotifyAniGroupId, true, false);
					PlayedArenaWarning = true;
				}
				string leftText = UIUtility.TimeToString(leftTime);
				_arenaleftTime.text = leftText;
				// At zero the countdown hides, and the state change ends all further ticks.
				if (leftTime <= 0)
				{
					_arenaleftTime.transform.parent.gameObject.SetActive(false);
					mState = DUNGEON_STATE.DUNGEON_SUCCESS;
				}
				break;
			}
			}
		}
	}

	/// <summary>
	/// Writes the time-limit row's label and slider. The slider value is the remaining share, so
	/// GradeLimit 120 with UsedTime 30 gives 0.75; a zero GradeLimit leaves the slider unchanged.
	/// </summary>
	private void UpdateGradeTime()
	{
		if (mLastToStringGradeSecond != gradeSecond)
		{
			int starIndex = FindStarIndex(DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_TIME_LIMIT);
			if (starIndex < 0 || starIndex >= _tweens.Length)
			{
				return;
			}
			mLastToStringGradeSecond = gradeSecond;
			string timeText = string.Empty;
			timeText = UIUtility.TimeToString(gradeSecond);
			if (CheckArrayIsValid(_starvalue, starIndex))
			{
				_starvalue[starIndex].text = timeText;
			}
			if (CheckArrayIsValid(_slider, starIndex) && GradeLimit != 0f)
			{
				_slider[starIndex].value = (GradeLimit - UsedTime) / GradeLimit;
			}
		}
	}

	/// <summary>
	/// Updates the clearance label and slider; once UsedTime reaches LastLimit the slider is held
	/// at 0.
	/// </summary>
	private void UpdateSecTime()
	{
		if (mLastToStringSecond != second)
		{
			mLastToStringSecond = second;
			string timeText = string.Empty;
			timeText = UIUtility.TimeToString(second);
			_timeLabel.text = timeText;
			if (LastLimit - UsedTime <= 0f)
			{
				_clearanceSlider.value = 0f;
			}
			else
			{
				_clearanceSlider.value = (LastLimit - UsedTime) / LastLimit;
			}
		}
	}

	/// <summary>
	/// PlayedFastWarning is re-armed even when the template is unchanged and the call returns
	/// early. A template with no config hides the dialog and leaves mTempID unchanged.
	/// </summary>
	public void SetInstanceInfo(int tempID, uint period, uint curDyingTime, INSTANCE_TYPE instType)
	{
		PlayedFastWarning = false;
		if (tempID == mTempID)
		{
			return;
		}
		DYNAMIC_INSTANCE_CONFIG dungeonConfig = UEDataUtil.GetDungeonConfig((uint)tempID);
		if (_scrollbars != null)
		{
			for (int i = 0; i < _scrollbars.Length; i++)
			{
				if (_scrollbars[i] != null)
				{
					_scrollbars[i].gameObject.SetActive(false);
				}
			}
		}
		if (_scrollForegrounds != null)
		{
			for (int j = 0; j < _scrollForegrounds.Length; j++)
			{
				if (_scrollForegrounds[j] != null)
				{
					_scrollForegrounds[j].gameObject.SetActive(false);
				}
			}
		}
		if (dungeonConfig != null)
		{
			for (int k = 0; k < dungeonConfig.eva_entry.Length; k++)
			{
				ConfigEvaEntry[k].eva_type = dungeonConfig.eva_entry[k].eva_type;
				ConfigEvaEntry[k].eva_param = dungeonConfig.eva_entry[k].eva_param;
				switch ((DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType)dungeonConfig.eva_entry[k].eva_type)
				{
				// Dying row: its [0] children in the warning group play once, and its [1] and [2]
				// children move out of the warning group to newid.
				case DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_DYING_TIMES:
					if (CheckCrossArrayIsValid(_tweens, k, 2))
					{
						if (CheckCrossArrayIsValid(tweeners, k, 0))
						{
							SetTargetTweenerToStyle(tweeners[k][0], _tweens[k][2].tweenGroup, UITweener.Style.Once);
						}
						if (CheckCrossArrayIsValid(tweeners, k, 1))
						{
							ChangeGOTweenerGroupID(tweeners[k][1], groupid[k], newid, false);
						}
						if (CheckCrossArrayIsValid(tweeners, k, 2))
						{
							ChangeGOTweenerGroupID(tweeners[k][2], groupid[k], newid, false);
						}
						groupid[k] = newid;
					}
					SevereTimeLimit = dungeonConfig.eva_entry[k].eva_param;
					// With limit 3 and one prior dying, BuffTimes is 2, the label shows max(2 - 1,
					// 0) = 1, and the slider is 2/3.
					BuffTimes = SevereTimeLimit - (int)curDyingTime;
					needTickSevereTime = true;
					if (CheckArrayIsValid(_starname, k))
					{
						_starname[k].text = UEGlobal.GetString("STAR_DYINGLIMIT");
					}
					if (CheckArrayIsValid(_starvalue, k))
					{
						_starvalue[k].text = string.Format(UEGlobal.GetString("SEVERE_TIME"), Mathf.Max(BuffTimes - 1, 0));
					}
					if (CheckArrayIsValid(_slider, k))
					{
						_slider[k].value = ((SevereTimeLimit != 0) ? ((float)BuffTimes / (float)SevereTimeLimit) : 0f);
					}
					break;
				case DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_HURT:
					if (CheckCrossArrayIsValid(_tweens, k, 2))
					{
						if (CheckCrossArrayIsValid(tweeners, k, 0))
						{
							SetTargetTweenerToStyle(tweeners[k][0], _tweens[k][2].tweenGroup, UITweener.Style.Once);
						}
						if (CheckCrossArrayIsValid(tweeners, k, 1))
						{
							ChangeGOTweenerGroupID(tweeners[k][1], groupid[k], newid, false);
						}
						if (CheckCrossArrayIsValid(tweeners, k, 2))
						{
							ChangeGOTweenerGroupID(tweeners[k][2], groupid[k], newid, false);
						}
						groupid[k] = newid;
					}
					// Damage row: the slider starts empty, and the scrollbar marks the threshold,
					// so a limit of 60 puts it at 0.6.
					DamageRatioLimit = dungeonConfig.eva_entry[k].eva_param;
					if (UEGlobal.GetDungeon() != null)
					{
						RealDamageRatio = UEGlobal.GetDungeon().RealDamageRatio;
					}
					else
					{
						RealDamageRatio = 0;
					}
					preDamageRatio = RealDamageRatio;
					if (CheckArrayIsValid(_starname, k))
					{
						_starname[k].text = UEGlobal.GetString("STAR_DAMAGERATIO");
					}
					if (CheckArrayIsValid(_starvalue, k))
					{
						_starvalue[k].text = string.Format(UEGlobal.GetString("DAMAGE_RATIO"), RealDamageRatio);
					}
					int depth = 10;
					if (CheckArrayIsValid(_slider, k))
					{
						_slider[k].value = 0f;
						if (_slider[k].foregroundWidget != null)
						{
							depth = _slider[k].foregroundWidget.depth;
						}
					}
					if (CheckArrayIsValid(_scrollbars, k))
					{
						_scrollbars[k].gameObject.SetActive(true);
						_scrollbars[k].value = (float)DamageRatioLimit / 100f;
					}
					if (CheckArrayIsValid(_scrollForegrounds, k))
					{
						_scrollForegrounds[k].gameObject.SetActive(true);
						// Keeps the marker 2 above the slider foreground, or at depth 12 when the
						// slider has no foreground widget.
						_scrollForegrounds[k].depth = depth + 2;
					}
					break;
				// Time-limit row: [0] children loop, and [1] and [2] children ping-pong in the
				// warning group, moved back there if an earlier template detached them.
				case DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_TIME_LIMIT:
					if (CheckCrossArrayIsValid(_tweens, k, 2))
					{
						if (CheckCrossArrayIsValid(tweeners, k, 0))
						{
							SetTargetTweenerToStyle(tweeners[k][0], _tweens[k][2].tweenGroup, UITweener.Style.Loop);
						}
						if (CheckCrossArrayIsValid(tweeners, k, 1))
						{
							ChangeGOTweenerGroupID(tweeners[k][1], groupid[k], _tweens[k][2].tweenGroup, false);
							SetTargetTweenerToStyle(tweeners[k][1], _tweens[k][2].tweenGroup, UITweener.Style.PingPong);
						}
						if (CheckCrossArrayIsValid(tweeners, k, 2))
						{
							ChangeGOTweenerGroupID(tweeners[k][2], groupid[k], _tweens[k][2].tweenGroup, false);
							SetTargetTweenerToStyle(tweeners[k][2], _tweens[k][2].tweenGroup, UITweener.Style.PingPong);
						}
						groupid[k] = _tweens[k][2].tweenGroup;
					}
					GradeLimit = dungeonConfig.eva_entry[k].eva_param;
					IsGradeCounting = true;
					if (CheckArrayIsValid(_starname, k))
					{
						_starname[k].text = UEGlobal.GetString("STAR_TIMELIMIT");
					}
					break;
				}
			}
			LastLimit = dungeonConfig.last_seconds;
			mType = instType;
			mState = DUNGEON_STATE.NORMAL;
			second = (int)period;
			// Resetting gradeSecond forces the first tick to redraw the time-limit row unless
			// exactly 0 seconds are left.
			gradeSecond = 0;
			if (mType == INSTANCE_TYPE.DUNGEON)
			{
				_dungeonGrade.SetActive(true);
				// When both entries have a zero parameter, no goals are shown and both sliders
				// hide.
				if (dungeonConfig.eva_entry[0].eva_param == 0 && dungeonConfig.eva_entry[1].eva_param == 0)
				{
					if (CheckArrayIsValid(_slider, 0))
					{
						_slider[0].gameObject.SetActive(false);
					}
					if (CheckArrayIsValid(_slider, 1))
					{
						_slider[1].gameObject.SetActive(false);
					}
				}
				else
				{
					if (CheckArrayIsValid(_slider, 0))
					{
						_slider[0].gameObject.SetActive(true);
					}
					if (CheckArrayIsValid(_slider, 1))
					{
						_slider[1].gameObject.SetActive(true);
					}
				}
			}
			else
			{
				_dungeonGrade.SetActive(false);
			}
			// Clears the 10-second notify state left from a previous instance.
			UEUITools.ResetTween(base.gameObject, pvpCntNotifyAniGroupId, true, false);
			UEUITools.ResetTween(base.gameObject, pvpCntResetAniGroupId, true, false);
			// Cached only after a successful setup, so a failed load retries on the next call.
			mTempID = tempID;
			// Arena, 3v3, chaos war and apocalypse maze hide the exit button; battle, transform,
			// tower and the rest show it. Arena, 3v3 and tower also play group 1 and re-arm the
			// 10-second notify.
			if (mType == INSTANCE_TYPE.ARENA || mType == INSTANCE_TYPE.ARENA3V3)
			{
				_arenaleftTime.transform.parent.gameObject.SetActive(true);
				_exitInstanceBtn.Show(false);
				UEUITools.PlayTween(base.gameObject, 1, true, false);
				PlayedArenaWarning = false;
			}
			else if (mType == INSTANCE_TYPE.BATTLE)
			{
				_arenaleftTime.transform.parent.gameObject.SetActive(true);
				_exitInstanceBtn.Show(true);
			}
			else if (mType == INSTANCE_TYPE.CHAOSWAR)
			{
				_arenaleftTime.transform.parent.gameObject.SetActive(true);
				_exitInstanceBtn.Show(false);
			}
			else if (mType == INSTANCE_TYPE.PLAYERTRANSFORM)
			{
				_arenaleftTime.transform.parent.gameObject.SetActive(true);
				_exitInstanceBtn.Show(true);
			}
			else if (mType == INSTANCE_TYPE.TOWER)
			{
				_arenaleftTime.transform.parent.gameObject.SetActive(true);
				_exitInstanceBtn.Show(true);
				UEUITools.PlayTween(base.gameObject, 1, true, false);
				PlayedArenaWarning = false;
			}
			else if (mType == INSTANCE_TYPE.APOCALYPSE_MAZE)
			{
				_arenaleftTime.transform.parent.gameObject.SetActive(true);
				_exitInstanceBtn.Show(false);
			}
			else
			{
				_arenaleftTime.transform.parent.gameObject.SetActive(false);
				_exitInstanceBtn.Show(true);
			}
			// Stops and resets the clearance tweens and every row's loss and warning tweens, so
			// animations from a previous instance do not carry over.
			_passTween[1].StopAll(false);
			_passTween[2].StopAll(false);
			_passTween[1].ResetTween(true, true, false);
			_passTween[2].ResetTween(false, true, false);
			if (_tweens != null)
			{
				for (int l = 0; l < _tweens.GetLength(0); l++)
				{
					if (CheckCrossArrayIsValid(_tweens, l, 1))
					{
						_tweens[l][1].StopAll(false);
						_tweens[l][1].ResetTween(true, true, false);
					}
					if (CheckCrossArrayIsValid(_tweens, l, 2))
					{
						_tweens[l][2].StopAll(false);
						_tweens[l][2].ResetTween(false, true, false);
					}
				}
			}
		}
		else
		{
			Hide();
		}
	}

	/// <summary>
	/// Setup without a template: mTempID is not checked or set, ConfigEvaEntry keeps its earlier
	/// contents, and the grade panel is hidden.
	/// </summary>
	public void SetSpecialInfo(int tempID, uint period, uint curDyingTime, INSTANCE_TYPE instType)
	{
		PlayedFastWarning = false;
		if (_scrollbars != null)
		{
			for (int i = 0; i < _scrollbars.Length; i++)
			{
				if (_scrollbars[i] != null)
				{
					_scrollbars[i].gameObject.SetActive(false);
				}
			}
		}
		if (_scrollForegrounds != null)
		{
			for (int j = 0; j < _scrollForegrounds.Length; j++)
			{
				if (_scrollForegrounds[j] != null)
				{
					_scrollForegrounds[j].gameObject.SetActive(false);
				}
			}
		}
		mType = instType;
		mState = DUNGEON_STATE.NORMAL;
		_dungeonGrade.SetActive(false);
		UEUITools.ResetTween(base.gameObject, pvpCntNotifyAniGroupId, true, false);
		UEUITools.ResetTween(base.gameObject, pvpCntResetAniGroupId, true, false);
		if (mType == INSTANCE_TYPE.CHAOSMAZE)
		{
			_arenaleftTime.transform.parent.gameObject.SetActive(true);
			_exitInstanceBtn.Show(true);
		}
		else
		{
			_arenaleftTime.transform.parent.gameObject.SetActive(false);
			_exitInstanceBtn.Show(true);
		}
		_passTween[1].StopAll(false);
		_passTween[2].StopAll(false);
		_passTween[1].ResetTween(true, true, false);
		_passTween[2].ResetTween(false, true, false);
		if (_tweens != null)
		{
			for (int k = 0; k < _tweens.GetLength(0); k++)
			{
				if (CheckCrossArrayIsValid(_tweens, k, 1))
				{
					_tweens[k][1].StopAll(false);
					_tweens[k][1].ResetTween(true, true, false);
				}
				if (CheckCrossArrayIsValid(_tweens, k, 2))
				{
					_tweens[k][2].StopAll(false);
					_tweens[k][2].ResetTween(false, true, false);
				}
			}
		}
	}

	/// <summary>
	/// Lowers the local allowance and raises the dungeon's dying count together; once the dying
	/// goal is lost, needTickSevereTime stops further counting.
	/// </summary>
	public void DyingTimeInc()
	{
		if (UEGlobal.GetDungeon() != null && needTickSevereTime)
		{
			BuffTimes--;
			UEGlobal.GetDungeon().DyingTimes++;
			ShowDyingTimes();
		}
	}

	/// <summary>
	/// Redraws the dying row from BuffTimes. At exactly _dyingWaringTime it swaps the open tween
	/// for the warning. At 0 or below it plays the loss tween the first time per dungeon; on later
	/// calls it only resets the row's tweens.
	/// </summary>
	public void ShowDyingTimes()
	{
		if (UEGlobal.GetDungeon() == null)
		{
			return;
		}
		int starIndex = FindStarIndex(DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_DYING_TIMES);
		if (starIndex < 0 || starIndex >= _tweens.Length)
		{
			return;
		}
		if (CheckArrayIsValid(_starvalue, starIndex))
		{
			_starvalue[starIndex].text = string.Format(UEGlobal.GetString("SEVERE_TIME"), Mathf.Max(BuffTimes - 1, 0));
		}
		if (CheckArrayIsValid(_slider, starIndex))
		{
			_slider[starIndex].value = (float)BuffTimes / (float)SevereTimeLimit;
		}
		if (BuffTimes > 0)
		{
			if (BuffTimes == _dyingWaringTime)
			{
				_OpenTween.ResetTween(false, false, false);
				_OpenTween.StopAll(false);
				if (CheckCrossArrayIsValid(_tweens, starIndex, 2))
				{
					_tweens[starIndex][2].ResetTween(true, false, false);
					_tweens[starIndex][2].Play(true, false, false);
				}
			}
		}
		else if (UEGlobal.GetDungeon().is_dyingTween_First_Play)
		{
			if (CheckArrayIsValid(_slider, starIndex))
			{
				_slider[starIndex].value = 0f;
			}
			if (CheckCrossArrayIsValid(_tweens, starIndex, 1))
			{
				_tweens[starIndex][1].ResetTween(true, false, false);
				_tweens[starIndex][1].Play(true, false, false);
			}
			if (CheckCrossArrayIsValid(_tweens, starIndex, 2))
			{
				_tweens[starIndex][2].StopAll(false);
			}
			needTickSevereTime = false;
			UEGlobal.GetDungeon().is_dyingTween_First_Play = false;
		}
		else
		{
			if (CheckCrossArrayIsValid(_tweens, starIndex, 1))
			{
				_tweens[starIndex][1].StopAll(false);
				_tweens[starIndex][1].ResetTween(false, false, false);
			}
			if (CheckCrossArrayIsValid(_tweens, starIndex, 2))
			{
				_tweens[starIndex][2].StopAll(false);
			}
		}
	}

	public void FastTimeout()
	{
	}

	/// <summary>
	/// Chooses the confirmation text by instance type. A host bound in either hug mode cannot leave
	/// the home house. The chaos maze branch is also taken by map, whatever mType holds.
	/// </summary>
	public void ExitInstanceBtnOnClick()
	{
		if (mType == INSTANCE_TYPE.BATTLE)
		{
			UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("BATTLE_EXIT_TIP"), UEGlobal.GetString("EXIT_DUNGEON_TITLE"), RealExitInstanceOnClick, null, null, null, false, false, false);
		}
		else if (mType == INSTANCE_TYPE.PLAYERTRANSFORM)
		{
			UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("PLAYER_TRANSFORM_EXIT_TIP"), string.Empty, RealExitInstanceOnClick, null, null, null, false, false, false);
		}
		else if (mType == INSTANCE_TYPE.HOME_HOUSE)
		{
			UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
			if (hostPlayer != null)
			{
				if (hostPlayer.BindMode == UEPlayerDef.BIND_MODE.BIND_HUG || hostPlayer.BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED)
				{
					UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CANNOT_LEAVE_BIND"), DlgTipMan.MessageType.ERROR, false);
				}
				else
				{
					UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("HOME_EXIT_DES"), string.Empty, RealExitInstanceOnClick, null, null, null, false, false, false);
				}
			}
		}
		else if (mType == INSTANCE_TYPE.CHAOSMAZE || UEPlayerUtil.IsHostInChaosMazeMap())
		{
			UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("CHAOSMAZE_EXIT_DES"), string.Empty, RealExitChaosMazeOnClick, null, null, null, false, false, false);
		}
		else
		{
			UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("EXIT_DUNGEON_DES"), UEGlobal.GetString("EXIT_DUNGEON_TITLE"), RealExitInstanceOnClick, null, null, null, false, false, false);
		}
	}

	/// <summary>
	/// Leaves only when OK is chosen, and closes any open result dialog with it.
	/// </summary>
	private void RealExitInstanceOnClick(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
	{
		if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
		{
			UEC2SCmd.CmdLeaveInstance();
			UEGlobal.GetUIMan().CloseDialog<DlgInstanceResult>();
		}
	}

	private void RealExitChaosMazeOnClick(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
	{
		if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
		{
			UEC2SCmd.ChaosMazeLeave();
		}
	}

	/// <summary>
	/// Returns the first row whose stored type matches, or -1, which callers treat as having no
	/// such goal.
	/// </summary>
	private int FindStarIndex(DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType inputtype)
	{
		if (ConfigEvaEntry == null)
		{
			return -1;
		}
		if (ConfigEvaEntry.Length == 0)
		{
			return -1;
		}
		for (int i = 0; i < ConfigEvaEntry.Length; i++)
		{
			if (ConfigEvaEntry[i].eva_type == (int)inputtype)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Plays the star tween for each goal met. Dying counts as met while BuffTimes is above 0.
	/// Damage is met at or above the limit, and time at or under GradeLimit.
	/// </summary>
	public void ShowResult()
	{
		// Uses the UsedTime left by the last tick and the latest values from the other update
		// methods; rows of any other type play nothing.
		for (int i = 0; i < ConfigEvaEntry.Length; i++)
		{
			switch ((DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType)ConfigEvaEntry[i].eva_type)
			{
			case DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_DYING_TIMES:
				if (BuffTimes > 0 && CheckCrossArrayIsValid(_tweens, i, 0))
				{
					_tweens[i][0].ResetTween(true, false, false);
					_tweens[i][0].Play(true, false, false);
				}
				break;
			case DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_HURT:
				if (RealDamageRatio >= DamageRatioLimit && CheckCrossArrayIsValid(_tweens, i, 0))
				{
					_tweens[i][0].ResetTween(true, false, false);
					_tweens[i][0].Play(true, false, false);
				}
				break;
			case DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_TIME_LIMIT:
				if (UsedTime <= GradeLimit && CheckCrossArrayIsValid(_tweens, i, 0))
				{
					_tweens[i][0].ResetTween(true, false, false);
					_tweens[i][0].Play(true, false, false);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Moves the damage row to a new percentage. With a limit of 60, dropping from 70 to 50 plays
	/// the loss tween, 50 to 55 only resets it, and reaching 60 or more stops and resets it. The
	/// slider shows newratio / 100.
	/// </summary>
	public void UpdateDamageRatio(int newratio)
	{
		int starIndex = FindStarIndex(DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_HURT);
		if (starIndex < 0 || starIndex >= _tweens.Length)
		{
			return;
		}
		preDamageRatio = RealDamageRatio;
		RealDamageRatio = newratio;
		if (CheckArrayIsValid(_slider, starIndex))
		{
			_slider[starIndex].value = (float)newratio / 100f;
		}
		if (CheckArrayIsValid(_starvalue, starIndex))
		{
			_starvalue[starIndex].text = string.Format(UEGlobal.GetString("DAMAGE_RATIO"), newratio);
		}
		if (RealDamageRatio < DamageRatioLimit)
		{
			if (preDamageRatio >= DamageRatioLimit)
			{
				if (CheckCrossArrayIsValid(_tweens, starIndex, 1))
				{
					_tweens[starIndex][1].ResetTween(true, false, false);
					_tweens[starIndex][1].Play(true, false, false);
				}
			}
			else if (CheckCrossArrayIsValid(_tweens, starIndex, 1))
			{
				_tweens[starIndex][1].ResetTween(false, false, false);
			}
		}
		else if (RealDamageRatio >= DamageRatioLimit && CheckCrossArrayIsValid(_tweens, starIndex, 1))
		{
			_tweens[starIndex][1].StopAll(false);
			_tweens[starIndex][1].ResetTween(true, false, false);
		}
	}

	/// <summary>
	/// Includes inactive children, and changes only tweeners already in the given group.
	/// </summary>
	private void SetTargetTweenerToStyle(GameObject go, int groupid, UITweener.Style style)
	{
		if (!(go == null))
		{
			UITweener[] childTweeners = go.GetComponentsInChildren<UITweener>(true);
			if (childTweeners != null && childTweeners.Length != 0)
			{
				for (int i = 0; i < childTweeners.Length; i++)
				{
					if (childTweeners[i].tweenGroup == groupid)
					{
						childTweeners[i].style = style;
					}
				}
			}
		}
	}

	/// <summary>
	/// True only when both indexes are in range and neither the inner array nor the element is
	/// null.
	/// </summary>
	private bool CheckCrossArrayIsValid<T>(T[][] inputarray, int index1, int index2)
	{
		if (inputarray == null)
		{
			return false;
		}
		if (index1 < 0 || inputarray.Length <= index1)
		{
			return false;
		}
		if (inputarray[index1] == null)
		{
			return false;
		}
		if (index2 < 0 || inputarray[index1].Length <= index2)
		{
			return false;
		}
		if (inputarray[index1][index2] == null)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// True only when the index is in range and the element is not null.
	/// </summary>
	private bool CheckArrayIsValid<T>(T[] inputarray, int index)
	{
		if (inputarray == null)
		{
			return false;
		}
		if (index < 0)
		{
			return false;
		}
		if (inputarray.Length <= index)
		{
			return false;
		}
		if (inputarray[index] == null)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Every child tweener, including inactive ones, is forced to its end or its beginning, not
	/// only those renamed from oldid to newid.
	/// </summary>
	private void ChangeGOTweenerGroupID(GameObject go, int oldid, int newid, bool isbegin)
	{
		if (!(go == null))
		{
			UITweener[] childTweeners = go.GetComponentsInChildren<UITweener>(true);
			if (childTweeners != null && childTweeners.Length != 0)
			{
				for (int i = 0; i < childTweeners.Length; i++)
				{
					if (childTweeners[i].tweenGroup == oldid)
					{
						childTweeners[i].tweenGroup = newid;
					}
					if (isbegin)
					{
						childTweeners[i].ForceResetToBeginning(true, true);
					}
					else
					{
						childTweeners[i].ForceResetToEnd();
					}
				}
			}
		}
	}
}
