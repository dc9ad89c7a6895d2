/*
 * Shows the death dialog with two ways back: a free revive that unlocks after a countdown, and a
 * paid revive that costs an item from the normal pack or cash. SetTimes is called with the death
 * count, the countdown in seconds and the dungeon revive count. It reads the revive config, fills
 * the labels, decides whether paying is allowed or the pay button is hidden, and starts mCounter.
 * Tick then runs the countdown, may press the free button itself when auto-revive applies, and
 * closes the dialog once the host is alive again. OnHide hands the death count and the unspent
 * seconds back to the host player.
 */
using UnityEngine;
using System.Collections.Generic;
using BelraVex;
public class DlgRevive : DlgPanel
{
	public DlgButton FreeBtn;
	public DlgButton PayBtn;
	public UILabel TimeLabel;
	public UILabel HpLabel1;
	public UILabel DiamondLabel;
	public UILabel HpLabel2;
	public UILabel TitleLabel;
	public UISprite GoldSprite;
	public UISprite ItemSprite;
	
	public GameObject NormalNode;
	public GameObject SpecialNode;

	public UILabel LeftTimes_Label;
	public GameObject FreeNode; // 转生1次按钮node
	public GameObject PayNode; // 转生钻石按钮node
	public GameObject NormalFreeParentNode;
	public GameObject OnlyFreeParentNode; // 甘河峡谷认输转生
	
	private string mTitleName = null;
	private int mValue = 0;

	private int mTimes = 0;
	private int mDelay = 0;

	/// <summary>
	/// Key of the RESURRECT_TIME_CONFIG record that SetTimes reads through the data manager.
	/// </summary>
	private const uint ConfID = 2583; //复活配置ID
	/// <summary>
	/// Countdown for the free revive in milliseconds; SetTimes replaces it, Tick advances it and
	/// OnHide reads what is left.
	/// </summary>
	private UECounter mCounter;
	/// <summary>
	/// Set by SetTimes while it checks cost and map rules; at the end of SetTimes it decides
	/// whether PayBtn is enabled.
	/// </summary>
	private bool CanPayUse = true;
	private const string IconBlueDiamond = "common_ico_diamond_blue";
	private const string IconGoldDiamond = "common_ico_diamond_gold";

	/// <summary>
	/// Polls every 500 ms in Tick whether the host is still dead.
	/// </summary>
	private UECounter mStateCounter;

	public DlgRevive()
	{

	}

	public override void OnInit()
	{
		base.OnInit();

		FreeBtn.SetOnClickCallback(this.OnFreeBtnClick);
		PayBtn.SetOnClickCallback(this.OnPayBtnClick);

		// 初始化为 不可见, 仅当前端时间计数完毕时激活时间
		FreeBtn.SetEnable(false);
		// Gives Tick and OnHide a counter before SetTimes first runs.
		mCounter = new UECounter();

		mStateCounter = new UECounter();
		mStateCounter.period = 500;
		mStateCounter.pause = false;
	}


	/// <summary>
	/// Sends the revive request with argument 1 for the free revive; when auto-revive does not
	/// apply, a running robot is stopped first.
	/// </summary>
	public void OnFreeBtnClick()
	{
		// 死亡自动原地复活，如果运行拾取状态需要停止
		if(!CheckCanAutoReborn())
		{
			UERobot robot = UEGlobal.GetRobot();
			if (robot != null && robot.IsRunning())
			{
				robot.SetRun(false, UERobot.RobotSourceType.SOURCE_MANNUAL);
			}		
		}

        UEC2SCmd.UEGSC2SRessurect(1);
	}

	/// <summary>
	/// Sends the revive request with argument 0 for the paid revive; when auto-revive does not
	/// apply and the robot is running, SetRun(true) is called on it as a manual source.
	/// </summary>
	public void OnPayBtnClick()
	{
		// 死亡自动原地复活，如果运行拾取状态需要继续
		if(!CheckCanAutoReborn())
		{
			UERobot robot = UEGlobal.GetRobot();
			if (robot != null && robot.IsRunning())
			{
				robot.SetRun(true, UERobot.RobotSourceType.SOURCE_MANNUAL);
			}
		}

		UEC2SCmd.UEGSC2SRessurect(0);
	}

	/// <summary>
	/// Stores the title name; once it is set, SetTimes keeps this title instead of writing the
	/// REVIVE_DEAD text.
	/// </summary>
	public void SetName(string title)
	{
		mTitleName = title;

		TitleLabel.text = string.Format(UEGlobal.GetString("REVIVE_KILLER"), mTitleName);
	}

	public override void OnHide()
	{
		base.OnHide();

		// 玩家信息中转站
		if (UEGlobal.GetHostPlayer() == null)
			return;
		UEGlobal.GetHostPlayer().Revive_Times = mTimes;
		int delay = 0;
		// Remaining time is period minus counter in ms, stored as whole seconds. For example,
		// period 10000 and counter 3500 leave 6500, so the delay is 6; with nothing left the delay
		// stays 0.
		if (mCounter != null && (int)(mCounter.period - mCounter.counter) > 0)
		{
			delay = (int)((mCounter.period - mCounter.counter) / 1000); // 换算为秒
		}
		UEGlobal.GetHostPlayer().Revive_Delay = delay;
	}

	public void SetTimes(int count, int delay, int instance_reborn_times = 0)
	{
		// NormalNode is shown when auto-revive applies and SpecialNode otherwise.
		if(NormalNode != null && SpecialNode != null)
		{
			// 如果屏蔽了原地复活按钮
			bool hasLimit = CheckCanAutoReborn();
			NormalNode.SetActive(hasLimit);
			SpecialNode.SetActive(!hasLimit);
		}

		// 各种不开反馈的底线条件
		if (count < 1) return;
		// 如果没有收到名字, 选择默认
		if (mTitleName == null) TitleLabel.text = string.Format(UEGlobal.GetString("REVIVE_DEAD"));

		// Stored before the config checks, so OnHide reports these values even when a later early
		// return stops the setup.
		mTimes = count;
		mDelay = delay;

		DataMan dataMan = UEGlobal.GetGame() == null ? null : UEGlobal.GetDataMan();
		if (dataMan == null) return;

		DATA_TYPE dt;
		RESURRECT_TIME_CONFIG ec_player = (RESURRECT_TIME_CONFIG)dataMan.GetData(ConfID, ID_SPACE.ID_SPACE_CONFIG, out dt);

		// 配置加载落后检查
		if (dt != DATA_TYPE.DT_RESURRECT_TIME_CONFIG || ec_player == null) return;

		// Clamps to the last config row so ResurrectList[count - 1] stays in range; a 7th death
		// with 5 rows uses row 5. Count is at least 1 here.
		if (count > ec_player.ResurrectList.Length) count = ec_player.ResurrectList.Length;
		// 配置加载落后检查
		UEHostPlayer player = UEGlobal.GetHostPlayer(); if (player == null) return;

		// A zero delay unlocks the free button at once; otherwise Tick unlocks it when the
		// countdown ends.
		TimeLabel.text = string.Format("({0})", mDelay);
		if (mDelay == 0)
			FreeBtn.SetEnable(true);


		// Free revive HP; MaxHP 10000 and a recover of 0.3 show "3000(30%)".
		HpLabel1.text = string.Format("{0}({1}%)", (int)(player.MaxHP * ec_player.resurrect_free_hp_recover), (int)(ec_player.resurrect_free_hp_recover * 100));

		// 判断物品数量
		long itemnum = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemTotalNum(ec_player.ResurrectList[count - 1].resurrect_item_tid);
		// Pays with items when the normal pack holds enough of the row's item; otherwise the cash
		// price is shown.
		if (itemnum >= ec_player.ResurrectList[count - 1].resurrect_item_num)
		{
			string itemname = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetAllItemsByTid(ec_player.ResurrectList[count - 1].resurrect_item_tid)[0].Name;


			DiamondLabel.text = string.Format("{0}", ec_player.ResurrectList[count - 1].resurrect_item_num);

			DATA_TYPE tmpdt;
			DATA_ESSENCE essense = UEGlobal.GetDataMan().GetData(ec_player.ResurrectList[count - 1].resurrect_item_tid, ID_SPACE.ID_SPACE_ESSENCE, out tmpdt) as DATA_ESSENCE;
			UEUITools.SetSpriteName(ItemSprite, UIUtility.GetIconName(essense.item_prop.icon_path), UEUITools.SpriteSetType.None);
			CanPayUse = true;
			ItemSprite.gameObject.SetActive(true);
			GoldSprite.gameObject.SetActive(false);
		}
		else
		{
			ItemSprite.gameObject.SetActive(false);
			GoldSprite.gameObject.SetActive(true);

			UEHostTreasure tme = UEGlobal.GetHostTreasure();
			if (tme == null) return;
			long delta = 0;
			// Blue icon when bound cash alone covers the price, gold otherwise; a failed CheckCash
			// paints the price red and blocks paying.
			if (tme.CheckCash(ec_player.ResurrectList[count - 1].resurrect_cash_price, ref delta, true, false))
			{
				CanPayUse = true;
				if (tme.BindCash >= ec_player.ResurrectList[count - 1].resurrect_cash_price)
				{
					GoldSprite.spriteName = IconBlueDiamond;
				}
				else
					GoldSprite.spriteName = IconGoldDiamond;
				DiamondLabel.color = Color.white;
			}
			else
			{
				GoldSprite.spriteName = IconGoldDiamond;
				DiamondLabel.color = UnityEngine.Color.red;
				CanPayUse = false;
			}
			DiamondLabel.text = string.Format("{0}", ec_player.ResurrectList[count - 1].resurrect_cash_price);

		}

        // Revive is forbidden in a dungeon whose config allows no revives, in a camp battle map,
        // or in a chaos maze map; each case also blocks paying.
        bool ForbidReBorn = false;
        if (UEPlayerUtil.IsHostInInstance() && UEGlobal.GetDungeon() != null)
        {
            DYNAMIC_INSTANCE_CONFIG config = UEDataUtil.GetDungeonConfig(UEGlobal.GetDungeon().CurTemplID);
            if (config != null && config.reborn_times_max <= 0)
            {
                ForbidReBorn = true;
                CanPayUse = false;
            }
        }

		if(UEGlobal.GetCampBattleMan() != null && UEGlobal.GetCampBattleMan().IsInCampBattleMap())
		{
			ForbidReBorn = true;
			CanPayUse = false;
		}
		
		if(UEPlayerUtil.IsHostInChaosMazeMap())
		{
			ForbidReBorn = true;
			CanPayUse = false;
		}

        // When revive is forbidden, the pay button is hidden and the free button moves to the
        // position of OnlyFreeParentNode so that it stands alone.
        if (FreeNode != null && PayNode != null && NormalFreeParentNode != null && OnlyFreeParentNode != null)
        {
            PayNode.SetActive(!ForbidReBorn);

            if (ForbidReBorn)
            {
                FreeNode.transform.position = OnlyFreeParentNode.transform.position;
            }
            else
            {
                FreeNode.transform.position = NormalFreeParentNode.transform.position;
            }
        }

		if(!ForbidReBorn)
		{
			if (UEPlayerUtil.IsHostInInstance() && UEGlobal.GetDungeon() != null)
			{
				UEDungeon dungeon = UEGlobal.GetDungeon();
				DYNAMIC_INSTANCE_CONFIG config = UEDataUtil.GetDungeonConfig(dungeon.CurTemplID);
				if (config != null)
				{
					// Revives left in the dungeon; a max of 3 with 1 used gives 2. At 0 or below
					// it shows 0 and paying is blocked.
					int lefttimes = config.reborn_times_max - instance_reborn_times;
					if(lefttimes <= 0)
					{
						lefttimes = 0;
						//复活次数为0则按钮禁用
						CanPayUse = false;
					}
					if (LeftTimes_Label != null)
					{
						LeftTimes_Label.text = string.Format(UEGlobal.GetString("REVIVE_TIMES"), lefttimes.ToString());
					}
				}
				else if(LeftTimes_Label != null)
				{
					LeftTimes_Label.text = null;
				}
			}
			else if (LeftTimes_Label != null)
			{
				LeftTimes_Label.text = null;
			}

			// Only reached when revive is not forbidden; in the forbidden case PayBtn keeps its
			// earlier state.
			if (CanPayUse)
			{
				PayBtn.SetEnable(true, false);
			}
			else
			{
				PayBtn.SetEnable(false);
			}

		}

		// Paid revive HP from the row; a scale of 0.35 becomes (0.35002 * 100) rounded to one
		// decimal, which shows as 35.
		float hpScale = ec_player.ResurrectList[count - 1].resurrect_hp_recover;
		int hp = UEMathUtil.FloatToInt(player.MaxHP * hpScale, 0f);
		float hpPercent = (float)(System.Math.Round((hpScale + 0.00002f) * 100f, 1)); // EC的处理精度
		HpLabel2.text = string.Format("{0}({1}%)", hp, hpPercent);

		// 计时
		mCounter = new UECounter();
		// Restarts the countdown with the new delay; 10 s becomes a 10000 ms period.
		mCounter.period = (uint)(mDelay * 1000); // 换算为毫秒
		mCounter.Reset(false);
	}

	protected override void Tick()
	{
		base.Tick();

		// Every 500 ms the dialog closes if the host is alive again; otherwise the poll restarts.
		if (mStateCounter != null && mStateCounter.IncCounter(UEGlobal.GetTickTime()))
		{
			UEHostPlayer host = UEGlobal.GetHostPlayer();
			if (host != null && !host.IsDead())
			{
				Close();
			}
			else
			{
				mStateCounter.Reset(false);
			}
		}
		
		// OnInit makes mCounter, and SetTimes makes it anew once it gets past its early returns.
		if (mCounter == null) return;
		if (!mCounter.IsFull())
		{
			mCounter.IncCounter((uint)UEGlobal.GetTickTime());
			// Remaining whole seconds shown while counting; 2400 ms left shows 2.
			int delay = (int)((mCounter.period - mCounter.counter) / 1000);
			TimeLabel.text = string.Format("({0})", delay);

			if (delay <= -1)
				FreeBtn.SetEnable(true);
		}
		else
		{
			// Countdown done: the free revive unlocks, and it is clicked automatically when the
			// autoReborn setting is on and CheckCanAutoReborn agrees.
			FreeBtn.SetEnable(true);
			TimeLabel.text = string.Format("(0)");

			// 全局配置中转站
			UEConfig config = UEGlobal.GetConfig();
			if (config.GameSet.autoReborn && CheckCanAutoReborn())
			{
				FreeBtn.SimulateClick();
			}
		}

	}
	
	/// <summary>
	/// True only when the robot is running, the special-ID config and the host exist, and no rule
	/// forbids auto-revive. The rules are league war state, a camp battle map, or standing within a
	/// listed point's horizontal Distance in the current instance, each checked only when its
	/// config flag is above 0.
	/// </summary>
	private bool CheckCanAutoReborn()
	{
		UERobot robot = UEGlobal.GetRobot();
		if (robot == null || !robot.IsRunning())
		{
			return false;
		}

		SPECIAL_ID_CONFIG specialConfig = UEDataUtil.GetSpecialIDConfig();
		if(specialConfig == null)
		{
			return false;
		}
		
		UEHostPlayer host = UEGlobal.GetHostPlayer();
		if(host == null)
		{
			return false;
		}

		if(specialConfig.use_LeagueWar_ForbidAutoreborn > 0 && host.IsInLeagueWarState())// 盟战状态
		{
			return false;
		}
		
		if(specialConfig.use_CampBattle_ForbidAutoreborn > 0)// 阵营战状态
		{
			UECampBattleMan campBattleMan = UEGlobal.GetCampBattleMan();
			if(campBattleMan != null && campBattleMan.IsInCampBattleMap())
			{
				return false;
			}
		}

		if(specialConfig.use_SpecialArean_ForbidAutoreborn > 0)
		{
			List<UIDataAutoReBornForbid> lstInfo = UIDataUtil.GetLstAutoReborn();
			if(lstInfo != null)
			{
				for(int i = 0; i < lstInfo.Count; i++)
				{
					if(lstInfo[i].InstanceId == UEGlobal.GetCurWorld().InstanceID)
					{
						Vector3 disPos = new Vector3(lstInfo[i].x, lstInfo[i].y, lstInfo[i].z);
						Vector3 player = host.GetPos();
						if (UEMathUtil.MagnitudeH(disPos - player) < lstInfo[i].Distance)
						{
							return false;
						}
					}
				}
			}
		}
		
		return true;
	}
}
