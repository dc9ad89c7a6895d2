/*
 * Keeps the host's unlocked chat skins, the remaining time of timed ones, the selected skin and a
 * queue of newly unlocked skins. SetChatSkinData rebuilds UnlockedChatSkinId and UnlockedTimedSkin
 * from each server message. It compares the result with the previous list: item unlocks get a
 * popup, and rank or level unlocks go into mNewSkinID. Tick counts the timed entries down, removes
 * expired ones and sets the chat skin red point from mNewSkinID. Unlock-type checks and cell
 * indexes come from the host skin list, which GetHostChatSkins builds once.
 */
using System;
using System.Collections.Generic;

public class UEHostUserChatSkin
{
    public enum UnlockType
    {
        INVALID,
        ITEM,
        RANK,
        LEVEL
    }

    /// <summary>
    /// Holds every unlocked skin, permanent or timed. A timed skin also has an entry in
    /// UnlockedTimedSkin holding its remaining time in the units of GetServGMTTime.
    /// </summary>
    public List<int> UnlockedChatSkinId = new List<int>();
    public Dictionary<int, int> UnlockedTimedSkin = new Dictionary<int, int>();
    /// <summary>
    /// Built on the first GetHostChatSkins call and never rebuilt afterwards.
    /// </summary>
    private List<UIDataChatSkin> mHostChatSkins;

    //当前使用中的ID
    private int mCurSelectedChatSkinID = - 1;
    /// <summary>
    /// Collects the time passed to Tick. Any amount above 1000 carries over to the next call.
    /// </summary>
    private uint thetime = 0;

    /// <summary>
    /// The first message compares against an empty old list, so every skin would look newly
    /// unlocked. This flag blocks popups and new marks for that first message.
    /// </summary>
    private bool mFirstReceive = true;
    /// <summary>
    /// Holds rank or level unlocked skins that appeared after the first message.
    /// RemoveChatSkinFromNew takes them out, and Tick lights the red point while any remain.
    /// </summary>
    private List<int> mNewSkinID = new List<int>();
	public UEHostUserChatSkin()
	{

	}

	public bool Init()
	{
		return true;
	}

	public void SetChatSkinData(UEGSS2CChatSkin_RE cmd)
	{
        // The copy is taken before the clear, so skins that are new in this message can be found
        // by comparing against it.
        List<int> oldList = new List<int>(UnlockedChatSkinId);

        this.UnlockedChatSkinId.Clear();
        this.UnlockedTimedSkin.Clear();

        for (int i = 0; i < cmd.size; i++)
        {
            int lost = cmd.infos[i].lose_timestamp;
            int chatSkinID = cmd.infos[i].skin_id;
            // A lose_timestamp of 0 marks a permanent unlock.
            if (lost == 0)
            {
                this.UnlockedChatSkinId.Add(chatSkinID);
            }
            else
            {
                int nowTime = UEGlobal.GetGame().GetServGMTTime();
                // Example: lose_timestamp 1000 with server time 940 gives left 60, so the skin is
                // stored with 60. A lose_timestamp of 900 gives -40, so the skin is left out.
                int left = lost - nowTime;
                if (left > 0)
                {
                    this.UnlockedChatSkinId.Add(chatSkinID);
                    this.UnlockedTimedSkin.Add(chatSkinID, lost - nowTime);
                }
                else
                {
                    this.UnlockedTimedSkin.Remove(chatSkinID);
                    this.UnlockedChatSkinId.Remove(chatSkinID);
                }
            }

            // These checks run against the lists just rebuilt. An item unlock shows its popup
            // right away, while a rank or level unlock is only queued.
            if (!mFirstReceive && IsChatSkinUnlock(chatSkinID) && IsChatSkinUnlockByItem(chatSkinID))
            {
                if (!oldList.Contains(chatSkinID))
                {
                    NotifyUnlock(chatSkinID);
                }
       
            }

            if (!mFirstReceive && IsChatSkinUnlock(chatSkinID) && IsChatSkiUnlockByRank(chatSkinID))
            {
                if (!oldList.Contains(chatSkinID))
                {
                    mNewSkinID.Add(chatSkinID);
                }
                
            }
        }

        // The server's current skin replaces any value set through SetCurSelectedSkinID.
        mCurSelectedChatSkinID = cmd.cur_skin_id;
        mFirstReceive = false;
	}

    public int CurSelectedSkinID()
    {
        return mCurSelectedChatSkinID;
    }

    public void SetCurSelectedSkinID(int newID)
    {
        mCurSelectedChatSkinID = newID;
    }

    /// <summary>
    /// Timed skins count as unlocked here until Tick or the next message removes them.
    /// </summary>
    public bool IsChatSkinUnlock(int skinId)
	{
        return UnlockedChatSkinId.Contains(skinId);
	}

    /// <summary>
    /// Returns true only for timed skins still in the countdown map; a permanent unlock returns
    /// false.
    /// </summary>
    public bool IsChatSkinTimeLimitAndUnlocked(int skinId)
    {
        int lost = 0;
        return UnlockedTimedSkin.TryGetValue(skinId,out lost);
    }

    /// <summary>
    /// Reads only the config's dayLimit, not whether the skin is unlocked.
    /// </summary>
    public bool IsChatSkinTimed(int skinId)
    {
        CHAT_SKIN_CONFIG config = GetConfig(skinId);
        return config.dayLimit > 0;
    }

    public bool IsChatSkinInUse(int skinID)
    {
        return mCurSelectedChatSkinID == skinID;
    }

    /// <summary>
    /// A skin missing from the host skin list returns false, even if its config has the ITEM type.
    /// </summary>
    public bool IsChatSkinUnlockByItem(int skinID)
    {
        List<UIDataChatSkin> chatSkin = GetHostChatSkins();

        foreach (UIDataChatSkin skin in chatSkin)
        {
            if (skin.tid == skinID)
            {
                CHAT_SKIN_CONFIG config = GetConfig(skin.tid);
                if (config.unlockType == (long)UnlockType.ITEM)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Counts both RANK and LEVEL unlock types; IsChatSkinUnlockByPowerRank accepts only RANK.
    /// </summary>
    public bool IsChatSkiUnlockByRank(int skinID)
    {
        List<UIDataChatSkin> chatSkin = GetHostChatSkins();

        foreach (UIDataChatSkin skin in chatSkin)
        {
            if (skin.tid == skinID)
            {
                CHAT_SKIN_CONFIG config = GetConfig(skin.tid);
                if (config.unlockType == (long)UnlockType.RANK || config.unlockType == (long)UnlockType.LEVEL)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsChatSkinUnlockByPowerRank(int skinID)
    {
        List<UIDataChatSkin> chatSkin = GetHostChatSkins();

        foreach (UIDataChatSkin skin in chatSkin)
        {
            if (skin.tid == skinID)
            {
                CHAT_SKIN_CONFIG config = GetConfig(skin.tid);
                if (config.unlockType == (long)UnlockType.RANK)
                {
                    return true;
                }
            }
        }

        return false;
    }
    
	/// <summary>
	/// Keeps the order of UIDataUtil.GetLstChatSkin and drops entries whose config is not found.
	/// That order is the cell index returned by GetCellIndexBySkinID.
	/// </summary>
	public List<UIDataChatSkin> GetHostChatSkins()
	{
		if(null == mHostChatSkins)
		{
			mHostChatSkins = new List<UIDataChatSkin>();
            List<UIDataChatSkin> raceLstSkin = UIDataUtil.GetLstChatSkin();
			for (int i = 0; i < raceLstSkin.Count; i++) 
			{
				UIDataChatSkin lstSkin = raceLstSkin[i];
                CHAT_SKIN_CONFIG config = GetConfig(lstSkin.tid);
                
                if (lstSkin != null && config != null)
				{
					mHostChatSkins.Add(lstSkin);
				}
			}
		}
		return mHostChatSkins;
	}

	/// <summary>
	/// Returns null for skins that are not in the timed map.
	/// </summary>
	public string GetChatSkinTimeLeftDesc(int skinID)
	{
        int left = 0;
        if (UnlockedTimedSkin.TryGetValue(skinID, out left))
        {
            string strTime = UIUtility.TimeToString(left);
            return strTime;
        }

        return null;
	}

	public CHAT_SKIN_CONFIG GetConfig(int chatSkinID)
	{
		DATA_TYPE dataType;
		CHAT_SKIN_CONFIG config = UEGlobal.GetDataMan().GetData((uint)chatSkinID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as CHAT_SKIN_CONFIG;
		return config;
	}

    /// <summary>
    /// Takes the first host skin as the default. Returns null when the list is empty.
    /// </summary>
    public CHAT_SKIN_CONFIG defaultSkin()
    {
        var lstSkin = GetHostChatSkins();
        if (lstSkin != null && lstSkin.Count > 0 && lstSkin[0] != null)
            return GetConfig(lstSkin[0].tid);
        else
            return null;
    }

    /// <summary>
    /// Subtracting 1000 keeps the surplus, but each call runs at most one step. Example: a call
    /// with 2500 runs one step and leaves 1500 for the next call.
    /// </summary>
    public void Tick(uint time)
    {
        thetime += time;

        if (thetime >= 1000)
        {
            thetime -= 1000;

            //check unlocked
            for (int i = 0; i < this.UnlockedChatSkinId.Count; i++)
            {
                int lost = 0;
                // Only timed entries change. Each step takes one unit off the count, and an entry
                // at 0 is removed on the following step.
                if (this.UnlockedTimedSkin.TryGetValue(this.UnlockedChatSkinId[i], out lost))
                {
                    if (lost > 0)
                    {
                        lost--;
                        if (lost < 0)
                        {
                            lost = 0;
                        }
                        this.UnlockedTimedSkin[this.UnlockedChatSkinId[i]] = lost;
                    }
                    else
                    {
                        this.UnlockedTimedSkin.Remove(this.UnlockedChatSkinId[i]);
                        this.UnlockedChatSkinId.Remove(this.UnlockedChatSkinId[i]);
                    }
                }
            }


            // The red point is set again on every step, so a RemoveChatSkinFromNew call shows up
            // within one step.
            if (this.mNewSkinID.Count > 0)
            {
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.ChatSkin, true);
            }
            else
            {
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.ChatSkin, false);
            }
        }
    }
    
    /// <summary>
    /// The dialog is fetched when the popup opens, and the delegate captures it. Its visibility is
    /// checked when the button is pressed, and only a shown dialog scrolls to the skin's cell.
    /// </summary>
    private void NotifyUnlock(int skinID)
    {
        string strMsg = UEGlobal.GetString("CHAT_SKIN_UNLOCK_SUCCESS");
        string strTitle = UEGlobal.GetString("CHAT_SKIN_UNLOCK_SUCCESS_TITLE");
        DlgChatSkin chatSkinDlg = UEGlobal.GetUIMan().GetDialog<DlgChatSkin>();

        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, strMsg, strTitle, delegate(DlgMsgBox.MB_BUTTON btn, object info1, object info2, object info3)
        {
            if (null != chatSkinDlg && chatSkinDlg.IsShow())
            {
                chatSkinDlg.chatSkinView.SelectAndScrollToCell(GetCellIndexBySkinID(skinID), false, true);
            }
        });
    }

    /// <summary>
    /// True only for a skin in the host list that is still locked, has the ITEM unlock type, and
    /// whose item unlockParam1 is held at least unlockParam2 times. Example: unlockParam2 3 with 5
    /// items held gives true.
    /// </summary>
    public bool IsChatSkinUnlockable(int skinID)
    {
        List<UIDataChatSkin> chatSkin = GetHostChatSkins();
        var packSet = UEGlobal.GetHostPackSet();
        if (chatSkin == null || packSet == null)
        {
            return false;
        }
        foreach (var item in chatSkin)
        {
            if (item.tid == skinID && !IsChatSkinUnlock(skinID))
            {
                var config = GetConfig(item.tid);
                if ((long)UnlockType.ITEM == config.unlockType)
                {
                    if (packSet.GetItemNum((uint)config.unlockParam1, true) >= config.unlockParam2)
                    {
                        return true;

                    }
                }
            }
        }

        return false;
    }

    public bool IsChatSkinNew(int skinID)
    {
        return mNewSkinID.Contains(skinID);
    }

    /// <summary>
    /// Returns false if the skin was not queued, so callers can tell whether anything changed.
    /// </summary>
    public bool RemoveChatSkinFromNew(int skinID)
    {
        if (mNewSkinID.Contains(skinID))
        {
            mNewSkinID.Remove(skinID);
            return true;
        }

        return false;
    }

    public bool HasAnyUnlockableSkin()
    {
        List<UIDataChatSkin> chatSkin = GetHostChatSkins();

        foreach (var item in chatSkin)
        {
            if (IsChatSkinUnlockable(item.tid))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns -1 when the skin is not in the host skin list.
    /// </summary>
    public int GetCellIndexBySkinID(int skinID)
    {
        List<UIDataChatSkin> chatSkin = GetHostChatSkins();

        for (int i = 0; i < chatSkin.Count; i++)
        {
            if (chatSkin[i].tid == skinID)
            {
                return i;
            }
        }

        return -1;
    }
}
