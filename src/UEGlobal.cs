/*
 * A static facade through which the rest of the client reaches game-wide objects. Most getters
 * walk a chain from UEMainFrame to UEGame to UEGameRun, and from there to the host user, host
 * player or current world. They return null, 0 or an empty string at the first missing link
 * instead of throwing. Beyond lookups, the class routes user-facing text (toasts, message boxes,
 * chat lines) through string maps that fall back to the key or enum name. It also checks names and
 * chat text against bad-word lists held by the game object, and gates loading of UI textures,
 * models and effects on system settings. It wraps platform steps such as SDK purchase, logout and
 * return to login. The only state it keeps itself is a cached back-to-login callback and a lazily
 * loaded fake bounty task list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using LANRAREL;

using BelraVex;
using UEPlatform;


/// <summary>
/// Every member is static, so callers use the class without creating an instance.
/// </summary>
public class UEGlobal {
    /// <summary>
    /// Built from a const, which is fixed when the code compiles, so using INVALID_POSVALUE before
    /// its declaration still yields the full value in all three axes.
    /// </summary>
    public static readonly Vector3 INVALID_POS = new Vector3(UEGlobal.INVALID_POSVALUE, UEGlobal.INVALID_POSVALUE, UEGlobal.INVALID_POSVALUE);
    public const float INVALID_POSVALUE = 9e6F;

    public const bool g_bAppActive = true;

    /// <summary>
    /// Created on the first popup-style network error and reused afterwards, so repeated errors
    /// hand the message box the same delegate rather than a new closure each time.
    /// </summary>
    private static DlgMsgBox.DelegateMsgBox msgCallback;

    /// <summary>
    /// Root of every game lookup; when the main frame is absent, all game, game-run, user, player
    /// and world getters below end up returning null or their default.
    /// </summary>
    public static UEGame GetGame() => UEMainFrame.Get() != null ? UEMainFrame.Get().Game : null;
    /// <summary>
    /// Each getter in this style checks only the object one step up; the getters built on top of it
    /// inherit its null result without further checks.
    /// </summary>
    public static UEGameRun GetGameRun() { UEGame game = GetGame(); return game == null ? null : game.GameRun; }
    public static UESession GetSession() { UEGame game = GetGame(); return game == null ? null : game.GameSession; }

    public static UEHostPlayer GetHostPlayer() { UEGameRun gameRun = GetGameRun(); return gameRun == null ? null : gameRun.HostPlayer; }
    public static string GetHostPlayerName() { UEHostPlayer player = GetHostPlayer(); return player == null ? string.Empty : player.Name; }
    /// <summary>
    /// Yields 0 when there is no host player. GetPlayerName and the server lookups by player ID
    /// receive this 0 as an ordinary ID.
    /// </summary>
    public static long GetHostPlayerID() { UEHostPlayer player = GetHostPlayer(); return player == null ? 0 : player.CID; }
    public static int GetHostPlayerLevel() { UEHostPlayer player = GetHostPlayer(); return player == null ? 0 : player.Level; }


    /// <summary>
    /// Reads the ratio the server sent for the host player, or 0 before a host player exists.
    /// </summary>
    public static float GetHostPlayerExpRatio() { UEHostPlayer player = GetHostPlayer(); return player == null ? 0 : player.ServerExpRatio; }
    public static int GetServerStage() { UEHostPlayer player = GetHostPlayer(); return player == null ? 0 : player.ServerStage; }
    /// <summary>
    /// VIP data hangs off the host user rather than the host player, so this goes through
    /// GetVipInfo and GetHostUser.
    /// </summary>
    public static int GetHostVipLevel() { UEHostVip info = GetVipInfo();return info == null ? 0 : info.VipLevel; }
    public static UEHostVip GetVipInfo() { UEHostUser user = GetHostUser(); return user == null ? null : user.VipInfo; }
    public static UeHostSpread GetSpreadInfo() { UEHostUser user = GetHostUser(); return user == null ? null : user.HostSpread; }

    public static UEConfig GetConfig() { UEGame game = GetGame(); return game == null ? null : game.Config; }

    // World
    public static UEPlayerMan GetPlayerMan() { UEWorld world = GetCurWorld(); return world == null ? null : world.GetPlayerMan(); }
    public static UENPCMan GetNPCMan() { UEWorld world = GetCurWorld(); return world == null ? null : world.GetNPCMan(); }
    public static UEMatterMan GetMatterMan() { UEWorld world = GetCurWorld(); return world == null ? null : world.GetMatterMan(); }
    public static UESubObjMan GetSubObjMan() { UEWorld world = GetCurWorld(); return world == null ? null : world.GetSubObjMan(); }
    public static UEWeddingCarMan GetWeddingCarMan() { UEWorld world = GetCurWorld(); return world == null ? null : world.GetWeddingCarMan(); }

    public static UEHomeFurnitureMan GetFurnitureMan() { UEWorld world = GetCurWorld(); return world == null ? null : world.GetHomeFurnitureMan(); }

    // 女仆管理器
    public static UEMaidObjMan GetMaidObjMan() { UEWorld world = GetCurWorld(); return world == null ? null : world.GetMaidMan(); }
    // 家园实物管理器
    public static UEHomeLandObjMan GetHomeLandObjMan() { UEWorld world = GetCurWorld(); return world == null ? null : world.GetHomeLandObjMan(); }

    /// <summary>
    /// The world-level managers above (players, NPCs, matter, sub-objects, furniture, maids, home
    /// objects) all return null whenever the game run holds no world.
    /// </summary>
    public static UEWorld GetCurWorld() { UEGameRun gameRun = GetGameRun(); return gameRun == null ? null : gameRun.GameWorld; }

    /// <summary>
    /// Passes bornStamp and onlyAlive through to the world, which may use them to tell a respawned
    /// object from an older one with the same ID.
    /// </summary>
    public static UEObject GetObject(long idobj, uint bornStamp = 0, bool onlyAlive = false) { UEWorld world = GetCurWorld(); return world == null ? null : world.GetObject(idobj, bornStamp, onlyAlive); }
    public static UENPC GetNPC(long nid, uint bornStamp = 0, bool onlyAlive = false) { UENPCMan man = GetNPCMan(); return man == null ? null : man.GetNPC(nid, bornStamp, onlyAlive); }
    public static UENPC SeekOutNPC(long nid) { UENPCMan man = GetNPCMan(); return man == null ? null : man.SeekOutNPC(nid); }
    public static UEHostUser GetHostUser() { UEGameRun gameRun = GetGameRun(); return gameRun == null ? null : gameRun.HostUser; }
    public static UEHostInteratorMan GetHostInteratorMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.InteratorMan; }
    public static UEHostCoolTime GetCoolTimeMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.CoolTimeMan; }
    public static SkillsMan GetSkillMan() { UEGame game = GetGame(); return game == null ? null : game.SkillDataMan; }
    /// <summary>
    /// Unlike the skill data manager, this comes from a singleton and does not depend on a game
    /// being present.
    /// </summary>
    public static SkillExpressionMan GetSkillExpMan()
    {
        return SkillExpressionMan.Instance;
    }
    

    public static DataMan GetDataMan() { UEGame game = GetGame(); return game == null ? null : game.DataMan; }
    public static UIDataMan GetUIDataMan() { UEGame game = GetGame(); return game == null ? null : game.UIDataMan; }
    public static UEPlayer GetPlayer(long cid, uint bornStamp = 0, bool onlyAlive = false) { UEPlayerMan man = GetPlayerMan(); return man == null ? null : man.GetPlayer(cid, bornStamp, onlyAlive); }
    public static UEElsePlayer GetElsePlayer(long cid, uint bornStamp = 0, bool onlyAlive = false) { UEPlayerMan man = GetPlayerMan(); return man == null ? null : man.GetElsePlayer(cid, bornStamp, onlyAlive); }
    public static UEElsePlayer SeekOutElsePlayer(long cid) { UEPlayerMan man = GetPlayerMan(); return man == null ? null : man.SeekOutElsePlayer(cid); }
    public static UEHostUserSkill GetHostUserSkill() { UEHostUser user = GetHostUser(); return user == null ? null : user.UserSkillMan; }
    public static UEMatter GetMatter(long mid, uint bornStamp = 0) { UEMatterMan man = GetMatterMan(); return man == null ? null : man.GetMatter(mid, bornStamp); }
    public static UEMessageCenterMan GetMessageCenter() { UEHostUser user = GetHostUser(); return user == null ? null : user.MessageCenterMan; }
    public static UEProgressMan GetProgerssMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.ProgressMan; }
    public static UESubObj GetSubObj(long sid, uint bornStamp = 0) { UESubObjMan man = GetSubObjMan(); return man == null ? null : man.GetSubObj(sid, bornStamp); }
    /// <summary>
    /// Chooses the manager by asking UENetDef which kind of ID this is, in the order player, NPC,
    /// matter, sub-object; an ID matching none of these gives null.
    /// </summary>
    public static UEObject GetObj(long id, uint bornStamp = 0) {
        UEObject obj = null;
        if (UENetDef.IsPlayerID(id))
            obj = GetPlayer(id);
        else if (UENetDef.IsNPCID(id))
            obj = GetNPC(id);
        else if (UENetDef.IsMatterID(id))
            obj = GetMatter(id);
        else if (UENetDef.IsSubObjID(id))
            obj = GetSubObj(id);
        return obj;
    }

    /// <summary>
    /// Only a positive selected-target ID is looked up; 0 or a negative value is treated as no
    /// target and yields null.
    /// </summary>
    public static UEObject GetHostPlayerTarget() { UEHostPlayer player = GetHostPlayer(); UEObject obj = null; if (player != null) { long id = player.GetSelTarget(); if (id > 0) obj = GetObject(id); } return obj; }

    /// <summary>
    /// Returns false when there is no host user, so callers cannot tell that case apart from a
    /// refused shortcut.
    /// </summary>
    public static bool ApplySkillShortcut(int idSkill, bool showHint) { UEHostUserSkill user = GetHostUserSkill(); return user == null ? false : user.ApplySkillShortcut(idSkill, showHint); }

    public static UEInventory GetHostEquipPack() { UEHostPackSet packSet = GetHostPackSet(); return packSet == null ? null : packSet.EquipPack; }

    // 用户背包管理器
    public static UEInventory GetHostEquipment() { UEHostPackSet set = GetHostPackSet(); return set == null ? null : set.Equipment; }
    public static UEHostPackSet GetHostPackSet() { UEHostUser user = GetHostUser(); return user == null ? null : user.PackSet; }

    /// <summary>
    /// Get a packbag of curren hero
    /// </summary>
    /// <param name="packType">Type of the pack.</param>
    /// <returns>UEInventory.</returns>
    public static UEInventory GetHostPack(IVTR_TYPE packType) { UEHostPackSet set = GetHostPackSet(); return set == null ? null : set.GetPack(packType); }

    // 副本管理器
    public static UEDungeon GetDungeon() { UEHostUser user = GetHostUser(); return user == null ? null : user.Dungeon; }
    public static UESkillRuneMan GetSkillRuneMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.SkillRuneMan; }
    public static UEPassiveSkillMan GetPassiveSkillMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.PassiveSkillMan; }
    public static UEHostServant GetHostServant() { UEHostUser user = GetHostUser(); return user == null ? null : user.HostServant; }
    public static UEHostMount GetHostMount() { UEHostUser user = GetHostUser(); return user == null ? null : user.HostMount; }
    public static UEMountMan GetMountMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.MountMan; }

    public static UEMountSealMan GetMountSealMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.MountSealMan; }
  

    // 提示管理器
    public static UEHelpHintMan GetHelpMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.HelpHintMan; }
    // 阵营战管理器
    public static UECampBattleMan GetCampBattleMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.CampBattle; }
    // 家园管理器
    public static UEHomeLandMan GetHomelandMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.HomeLandMan; }
    // 家园土地管理
    public static UEHomeCellMan GetHomeCellMan() {UEHostUser user = GetHostUser(); return user == null ? null : user.HomeCellMan; }
    public static UEHomeMaidMan GetHomeMaidMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.HomeMaidMan; }
    // 家园装饰模板管理
    public static UEHomeSuitMan GetHomeSuitMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.HomeSuitMan; }
    // 家园家具升级管理器
    public static UEHomeFunitureUpgradeMan GetHomeFunitureUpgradeMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.HomeFunitureUpgradeMan; }

    // UIManager
    public static UIManager GetUIMan() { return UIManager.Instance; }

    // debug tick 时间
    public static uint GetTickTime()
    {
        UEGame game = GetGame();
        // Gives 0 when no game exists, the same value as an unstarted tick counter.
        return game == null ? 0 : game.TickTime;
    }

    // 实际的tick时间
    public static uint GetRealTickTime()
    {
        UEGame game = GetGame();
        return game == null ? 0 : game.RealTickTime;
    }

    /// <summary>
    /// Skin data is owned by the host user, so it is null until a user is present.
    /// </summary>
    public static UEHostUserSkin GetUserSkin()
    {
        UEHostUser user = GetHostUser();
        return user == null ? null : user.UserSkin;
    }

    // 聊天泡泡
    public static UEHostUserChatSkin GetUserChatSkin()
    {
        UEHostUser user = GetHostUser();
        return user == null ? null : user.HostChatSkin;
    }

    public static UEHostHorcrux GetHostHorcruxMan()
    {
        UEHostUser user = GetHostUser();
        return user == null ? null : user.HorcruxMan;
    }

    public static UEHostHorcruxLattice GetHostHorcruxLatticeMan()
    {
        UEHostUser user = GetHostUser();
        return user == null ? null : user.HorcruxLatticeMan;
    }
    public static UEPreviewPush GetPreviewPush()
    {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.PreviewPush;
    }

    /// <summary>
    /// Needs the scene, the camera wrapper and its Unity camera all present; otherwise returns null
    /// without creating anything.
    /// </summary>
    public static UEImageEffect GetCurImageEffect()
    {
        if (BelraVexRoot.Scene != null && BelraVexRoot.UECamera != null && BelraVexRoot.UECamera.Camera != null)
        {
            // Looks for the effect on the camera's GameObject first, so repeated calls reuse one
            // component instead of stacking several.
            UEImageEffect CurEffect = BelraVexRoot.UECamera.Camera.gameObject.GetComponent<UEImageEffect>();
            if (CurEffect == null)
            {
                // Added lazily on first request; later calls return this same component until the
                // camera object is destroyed.
                CurEffect = BelraVexRoot.UECamera.Camera.gameObject.AddComponent<UEImageEffect>();
            }
            return CurEffect;
        }
        return null;
    }

    /// <summary>
    /// Thin pass-through; the three info objects are handed back unchanged to msgBoxCallBack when a
    /// button is pressed.
    /// </summary>
    public static void PopupMsgBox(DlgMsgBox.MB_STYLE type, string text, string tittle, DlgMsgBox.DelegateMsgBox msgBoxCallBack = null, object info1 = null, object info2 = null, object info3 = null, bool btnPosChange = false, bool isTopest = false, bool showImmediately = false)
    {
        UEMsgBoxMan.Instance.PopupMsgBox(type, text, tittle, msgBoxCallBack, info1, info2, info3, btnPosChange, isTopest, showImmediately);
    }

     /// <summary>
     /// Defaults to the ERROR message type, so plain calls show an error-style toast.
     /// </summary>
     public static void ShowNotify(string msg, DlgTipMan.MessageType tyep = DlgTipMan.MessageType.ERROR, bool showImmediately = false)
    {
        UETipMan.Instance.ShowNotify(msg, tyep, showImmediately);
    }
    public static void NotifyGetStrength(long amount)
    {
        // Opens the tip dialog and shows the strength tip only if the dialog could be obtained.
        DlgTipMan dlgTip = GetUIMan().OpenDialog<DlgTipMan>(false);
        if (dlgTip != null)
            dlgTip.ShowStrengthTip(amount);
    }
    public static void NotifyGetItem(UEIvtrItem item, int count = 1)
    {
        // Same flow as NotifyGetStrength, passing the item and how many were gained (1 by
        // default).
        DlgTipMan dlgTip = GetUIMan().OpenDialog<DlgTipMan>(false);
        if (dlgTip != null)
            dlgTip.ShowItemTip(item, count);
    }

    /// <summary>
    /// 网络错误提示
    /// </summary>
    /// <param name="error">Error.</param>
    /// <param name="popup">If set to <c>true</c> popup.</param>
    public static void NotifyNetError(NET_ERROR error, bool popup = false)
    {
        // Without popup the error only appears as a toast, and the player is not sent back to
        // login.
        if (!popup)
        {
            ShowNotify(GetNetErrorMsg(error));
            return;
        }
        // Ends any login wait indicator before the box appears, so the wait state does not remain
        // behind the modal.
        UELogin.Get().EndLoginWait();
        DlgMsgBox.MB_STYLE style = DlgMsgBox.MB_STYLE.OK;
        // The message joins the localized error text, a localized comma and the back-to-login
        // prompt.
        string text = GetNetErrorMsg(error) + GetString("COMMA") + GetString("CLICK_BACK_TO_LOGIN");
        string tittle = string.Empty; ;
        if (msgCallback == null)
        {
            // Ignores which button was pressed and fetches the session when the button is clicked,
            // not when the box is shown, so it acts on whatever session exists at that moment.
            msgCallback = delegate (DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
            {
                UESession session = UEGlobal.GetSession();
                if (session != null)
                    session.DoBackToLogin();
            };
        }
        // OK-only style, so the single button always leads to the back-to-login callback.
        PopupMsgBox(style, text, tittle, msgCallback);
    }

    /// <summary>
    /// 游戏逻辑错误提示
    /// </summary>
    /// <param name="error">Error.</param>
    /// <param name="arrParam">Array parameters. used for format a string</param>
    /// <param name="popup">If set to <c>true</c> popup.</param>
    public static void NotifyGSError(GS_ERROR error, int[] arrParam = null, bool popup = false, DlgMsgBox.MB_STYLE style = DlgMsgBox.MB_STYLE.OK, DlgMsgBox.DelegateMsgBox callback = null, object info1 = null, object info2 = null, object info3 = null)
    {
        // The localized template may hold string.Format placeholders that are filled from arrParam
        // below.
        string errMsg = GetGSErrorMsg(error);
        if (arrParam != null && arrParam.Length > 0)
        {
            try
            {
                // Ints are copied into an object array so that string.Format receives each value
                // as a separate argument instead of one int[] object.
                object[] param = new object[arrParam.Length];
                for (int i = 0; i < arrParam.Length; ++i)
                {
                    param[i] = new object();
                    param[i] = arrParam[i];
                }
                // When the template has more placeholders than values, for example "{0} and {1}"
                // with a single int, string.Format throws and the catch below takes over.
                errMsg = string.Format(errMsg, param);
            }
            catch (Exception ee)
            {
                // Falls back to the unformatted template so the player still sees a message, and
                // logs the exception text.
                errMsg = GetGSErrorMsg(error);
                UELogMan.LogError("NotifyGSError error, " + ee.ToString(), LoggerFile.LF_DEFAULT);
            }
        }
        // Non-popup errors go to the toast stream; the style, callback and info arguments only
        // matter for the popup path.
        if (!popup)
        {
            ShowNotify(errMsg);
            return;
        }
        // Shown with an empty title and the button-position, topmost and immediate flags all
        // false.
        PopupMsgBox(style, errMsg, string.Empty, callback, info1, info2, info3, false, false, false);
    }

    /// <summary>
    /// Returns null both when the pack is missing and when the pack returns nothing for the slot.
    /// </summary>
    public static UEIvtrItem GetPackItem(IVTR_TYPE packType, int slot)
    {
        UEInventory pack = GetHostPack(packType); return pack == null ? null : pack.GetItem(slot);
    }

    /// <summary>
    /// Null when there is no host user; otherwise the user's move agent.
    /// </summary>
    public static UEAutoMoveAgent GetAutoMoveAgent() { UEHostUser user = GetHostUser(); if (user == null) return null; return user.AutoMoveAgent; }

    public static UEHostTask GetHostTaskMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.UserTask; }

    public static UETaskUIMan GetTaskUIMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.UITask; }

    public static UETaskMan GetTaskMan() { UEGame game = GetGame(); return game == null ? null : game.TaskMan; }

    public static UEXmlConfigMan GetXmlConfigMan()
    {
        return UEXmlConfigMan.GetInstance();
    }

    /// <summary>
    /// Typed config lookup through the XML config manager; null when that manager is unavailable.
    /// </summary>
    public static UEClientSpecialConf GetClientSpecialConf()
    {
        if (GetXmlConfigMan() != null)
        {
            return GetXmlConfigMan().GetConfig<UEClientSpecialConf>(UEXmlConfigMan.ConfigType.UEClientSpecialConf);
        }
        return null;
    }

    public static UEUIMiscConf GetUIMiscConf()
    {
        if (GetXmlConfigMan() != null)
        {
            return GetXmlConfigMan().GetConfig<UEUIMiscConf>(UEXmlConfigMan.ConfigType.UIMiscConf);
        }
        return null;
    }

    public static UEActionNames GetActionNames() { UEGame game = GetGame(); return game == null ? null : game.ActionNames; }
    public static UEDialogMan GetDialogMan() { UEGameRun gameRun = GetGameRun(); return gameRun == null ? null : gameRun.DialogMan; }
    public static UECamera GetCamera() { UECamera camera = BelraVexRoot.UECamera; return camera; }
    /// <summary>
    /// Despite the name, returns the UESkill bound to the shortcut button, not an ID.
    /// </summary>
    public static UESkill GetActiveSkillID(int btnID = 0, int skillSetType = 0)
    {
        UESkill retval = null;
        UEShortcutSet scSet = null;

        // skillSetType 0 selects the normal shortcut set and 1 the changed set; any other value
        // leaves scSet null and the method returns null.
        if (skillSetType == 0)
            scSet = UEShortcutMan.Get().GetNormalSCSet();
        else if (skillSetType == 1)
            scSet = UEShortcutMan.Get().GetChangedSCSet();

        // The 'as' cast makes buttons bound to something other than a skill return null instead of
        // throwing.
        UEShortcutSkill skillSC = scSet == null ? null : scSet.GetShortcut(btnID) as UEShortcutSkill;
        if (skillSC != null)
        {
            return skillSC.GetSkill();
        }

        return retval;
    }

    /// <summary>
    /// Saves the level into the system settings and applies it to the live world separately; either
    /// step is skipped when its target is missing.
    /// </summary>
    public static void SetShadowLv(int lv)
    {
        UEWorld world = GetCurWorld();
        UEConfig config = GetConfig();
        if (config != null)
            config.SysSet.ShadowLevel = lv;
        if (world != null)
            world.SetShadowLv(lv);
    }

    public static UECamCtrlMan GetCamCtrlMan() { UEGameRun gameRun = GetGameRun(); return gameRun == null ? null : gameRun.CamCtrlMan; }
    public static UEChatMan GetChatMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.ChatMan; }
    public static UEFriendMan GetFriendMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.FriendMan; }
    public static UEMailMan GetMailMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.MailMan; }
    public static UEDemoPlayerMan GetDemoPlayerMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.DemoPlayerMan; }


    public static UELottery GetLottery() { UEHostUser user = GetHostUser(); return user == null ? null : user.LuckyDraw; }

    public static UELeagueMan GetLeagueMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.LeagueMan; }
    public static UEHostTreasure GetHostTreasure() { UEHostUser user = GetHostUser(); return user == null ? null : user.HostTreasure; }

    public static UETeamMan GetTeamMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.TeamMan; }
    public static UEQuickGoto GetQuickGoto() { UEHostUser user = GetHostUser(); return user == null ? null : user.QuickGoto; }
    public static UEArenaMan GetArenaMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.ArenaMan; }
    public static UEBattleMan GetBattleMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.BattleMan; }
    public static UEChaorsWarMan GetChaorsWarMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.ChaorsWarMan; }
    public static UEPlayerTransformMan GetPlayerTransformMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.PlayerTransformMan; }
    public static UETeamDungeonMan GetTeamDungeonMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.TeamDungeonMan; }
    public static UEBloodArenaMan GetBloodArenaMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.BloodArenaMan; }

    public static UEServerMan GetServerListMan() { UELogin login = UELogin.Get(); return login == null ? null : login.ServerListMan; }

    /// <summary>
    /// Uses the server chosen in the login server list and returns an empty string before a server
    /// is selected.
    /// </summary>
    public static string GetCurServerName()
    {
        string serverName = string.Empty;
        UEServerMan serverMan = GetServerListMan();
        if (serverMan != null && serverMan.SelectInfo != null)
        {
            serverName = serverMan.SelectInfo.ServerName;
        }
        return serverName;
    }

    public static string GetPlayerName(long cid, bool autoGen = false)
    {
        // With no host player the host ID reads 0, so a cid of 0 returns the empty host name
        // instead of consulting the cache.
        if (cid == GetHostPlayerID())
        {
            return GetHostPlayerName();
        }
        // Other players come from the info cache, which may build a name when autoGen is true;
        // null when no cache exists yet.
        if (GetPlayerInfoCache() != null)
        {
            return GetPlayerInfoCache().GetPlayerName(cid, autoGen);
        }
        return null;
    }

    // Global string resource

    public static string GetString(string str, params object[] args) {
        string retval = null;

        // With the debug changeText flag on, keys are returned untouched so the raw keys show in
        // the UI.
        if (GetConfig().DebugSet.changeText)
            return str;

        UEGame game = GetGame();
        if (game != null && game.GlobalStrMap != null)
        {
            // The map returns null for an unknown key, which falls through to the fallback below.
            retval = game.GlobalStrMap.GetString(str);
        }

        // Missing entries fall back to the key itself, so an untranslated key shows up as its key
        // text instead of null.
        if (retval == null)
            retval = str;
        return retval;
    }

    /// <summary>
    /// Same lookup-then-fall-back-to-key rule as GetString, but against the Lua table map, and
    /// without a debug bypass.
    /// </summary>
    public static  string GetLuaTableString(string str)
    {
        string retval = null;
        UEGame game = GetGame();
        if (game != null && game.LuaTableMap != null)
        {
            retval = game.LuaTableMap.GetString(str);
        }
        if (retval == null)
            retval = str;

        return retval;
    }

    public static string GetNetErrorMsg(NET_ERROR error)
    {
        string str = null;
        UEGame game = GetGame();
        if (game != null && game.NetErrorMsgMap != null)
        {
            // The enum member name is the lookup key in the network error map.
            str = game.NetErrorMsgMap.GetString(error.ToString());
        }
        // Unknown errors show the enum name, so the message is never null.
        if (str == null)
            str = error.ToString();

        return str;
    }

    /// <summary>
    /// Same enum-name lookup and fallback as GetNetErrorMsg, against the game-server error map.
    /// </summary>
    public static string GetGSErrorMsg(GS_ERROR error)
    {
        string str = null;
        UEGame game = GetGame();
        if (game != null && game.GSErrorMsgMap != null)
        {
            str = game.GSErrorMsgMap.GetString(error.ToString());
        }
        if (str == null)
            str = error.ToString();

        return str;
    }

    public static void AddChatMessage(string msg, UENetDef.ChatChannel channel = UENetDef.ChatChannel.SYSTEM, long idPlayer = -1, string playerName = null,
        byte flag = 0, byte caste = 0, UEIvtrItem item = null, long time = -1, int vip = 0, int chatSkinID = -1)
    {
        // Null or empty text is dropped before any filtering.
        if (string.IsNullOrEmpty(msg))
            return;

        // Local channel lines are shown only when the debug showLocalChat flag is on.
        if (!GetConfig().DebugSet.showLocalChat && channel == UENetDef.ChatChannel.LOCAL)
            return;

        // The host's own messages that carry an embedded voice item are dropped here; other
        // players' voice messages and the host's non-voice links pass through.
        if (idPlayer == GetHostPlayerID())
        {
            string url = UEEditItemBase.GetUrl(msg);
            if (!string.IsNullOrEmpty(url))
            {
                UEEditItemType itemType = UEEditItemBase.UnserializeItemType(url);
                if (itemType == UEEditItemType.Voice)
                    return;
            }
        }
        // All filters passed; the final true argument is passed on to the chat manager.
        UEChatMan.AddChatMessage(msg, channel, idPlayer, playerName, flag, caste, item, time, vip, chatSkinID, true);
    }

    public static void AddChannelMsgByKey(UENetDef.ChatChannel channel, string key, params object[] args)
    {
        if (!string.IsNullOrEmpty(key))
        {
            // The key is localized first and then formatted with args, so the localized template
            // decides placeholder order; the line goes to the channel via AddChatMessage and its
            // filters.
            string msg = string.Format(GetString(key), args);
            AddChatMessage(msg, channel);
        }
    }

    /// <summary>
    /// Empty text returns null without adding a message; otherwise returns the ChatMsg the chat
    /// manager created.
    /// </summary>
    public static ChatMsg AddFriendChatMessage(string msg, MsgOrientation dir, long idPlayer = -1,
        bool isLastSavedMsg = false, byte emotion = 0, UEIvtrItem item = null, long time = -1, int vip = 0, int chatSkinID = -1)
    {
        if (string.IsNullOrEmpty(msg))
            return null;
        return UEChatMan.AddFriendChatMessage(msg, dir, idPlayer, isLastSavedMsg, emotion, item, time, vip, chatSkinID);
    }

    //根据副本
    public static UEInstance GetInsanceConf()
    {
        // Reads the instance configuration from the XML config manager.
        UEInstance conf = GetXmlConfigMan().GetConfig<UEInstance>(UEXmlConfigMan.ConfigType.Instance);
        return conf;
    }

    //获取副本信息
    public static InstanceInfo GetInstanceInfo(int instanceId)
    {
        // Null when either the instance config or the given instance ID is missing.
        UEInstance conf = GetInsanceConf();
        return conf == null ? null : conf.GetInstanceInfo(instanceId);
    }

    //道具价格配置
    public static UEItemPriceConf GetItemPriceConf()
    {
        UEItemPriceConf priceConf = GetXmlConfigMan().GetConfig<UEItemPriceConf>(UEXmlConfigMan.ConfigType.ItemPrice);
        return priceConf;
    }

    //查询道具价格
    public static int GetItemPrice(int itemID)
    {
        // Defaults to 0 when the price config is unavailable.
        int price = 0;

        UEItemPriceConf priceConf = GetItemPriceConf();
        if (priceConf != null)
        {
            price = priceConf.GetPrice(itemID);
        }

        return price;
    }

    //获取道具的消费类型
    public static UEItemPriceConf.CostType GetItemCostType(int itemID)
    {
        // With no price config the cost type defaults to BIND_CASH.
        UEItemPriceConf.CostType type = UEItemPriceConf.CostType.BIND_CASH;
        UEItemPriceConf priceConf = GetItemPriceConf();
        if (priceConf != null)
        {
            type = priceConf.GetCostType(itemID);
        }
        return type;
    }

    //获取道具的最大数量
    public static int GetItemMaxCount(int itemID)
    {
        // Defaults to 0 when the price config is unavailable.
        int maxCount = 0;
        UEItemPriceConf priceConf = GetItemPriceConf();
        if (priceConf != null)
        {
            maxCount = priceConf.GetMaxCount(itemID);
        }
        return maxCount;
    }

    //武器强化配置
    public static UEWeaponEnhanceConf.WeaponEnhanceSetting GetWeaponEnhanceSetting(int prof, int lv)
    {
        // Setting for one profession at one enhance level; null when the config is not loaded.
        UEWeaponEnhanceConf conf = GetXmlConfigMan().GetConfig<UEWeaponEnhanceConf>(UEXmlConfigMan.ConfigType.WeaponEnhance);
        if (conf != null)
        {
            UEWeaponEnhanceConf.WeaponEnhanceSetting setting = conf.GetSettingByProfAndLv(prof, lv);
            return setting;
        }
        return null;
    }

    //职业武器强化配置
    public static List<UEWeaponEnhanceConf.WeaponEnhanceSetting> GetProfWeaponEnhanceSetting(int prof)
    {
        // Returns the config's list for the profession directly, so callers receive whatever list
        // object the config hands out.
        UEWeaponEnhanceConf conf = GetXmlConfigMan().GetConfig<UEWeaponEnhanceConf>(UEXmlConfigMan.ConfigType.WeaponEnhance);
        if (conf != null)
        {
            List<UEWeaponEnhanceConf.WeaponEnhanceSetting> lst = conf.GetProfEnhanceSettings(prof);
            return lst;
        }
        return null;
    }

    #region 名称判断
    //检查名字
    public static bool CheckNameBadWords(string name)
    {
        // Null or empty names are rejected outright.
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }
        // Regex.Match returns only the first character from the class, so for "a\tb c" the value
        // is the tab, not the space.
        string regMath = Regex.Match(name, "[ \v\x07\x08\x0c\n\r\t%+%-%.%?%^]").Value;
        // The blank-name hint appears only when that first match is a space; other rejected
        // characters fail without a toast.
        if (regMath == " ")
        {
            UEGlobal.ShowNotify(GetString("INVALID_NAME_BLANK"), DlgTipMan.MessageType.ERROR);
        }
        // Any match from the class rejects the name.
        if (!string.IsNullOrEmpty(regMath))
        {
            return false;
        }

        // Checked in two passes, reserved names first and then general bad words; each is a plain
        // substring test that is case-sensitive.
        List<string> lstBadWords = UEGlobal.GetGame() == null ? null : UEGlobal.GetGame().LstBadNames;
        if (lstBadWords != null && lstBadWords.Count > 0)
        {
            for (int i = 0; i < lstBadWords.Count; ++i)
            {
                // Empty entries are skipped because every string contains the empty string, so one
                // blank entry would reject all names.
                if (string.IsNullOrEmpty(lstBadWords[i]))
                {
                    continue;
                }
                if (name.Contains(lstBadWords[i]))
                {
                    return false;
                }
            }
        }

        // Same substring test against the general bad-word list that FilterBadWords uses for chat
        // text.
        lstBadWords = UEGlobal.GetGame() == null ? null : UEGlobal.GetGame().LstBadWords;
        if (lstBadWords != null && lstBadWords.Count > 0)
        {
            for (int i = 0; i < lstBadWords.Count; ++i)
            {
                if (string.IsNullOrEmpty(lstBadWords[i]))
                {
                    continue;
                }
                if (name.Contains(lstBadWords[i]))
                {
                    return false;
                }
            }
        }
        return true;
    }
    #endregion

    #region 屏蔽词判断
    public static string FilterBadWords(string input)
    {
        // Returns null, not an empty string, for null or empty input.
        if (string.IsNullOrEmpty(input))
        {
            return null;
        }
        // Newlines are removed first, and input that was only newlines also yields null.
        input = UEUITools.RemoveNewLine(input);
        if (string.IsNullOrEmpty(input))
        {
            return null;
        }
        // With no bad-word list the input is returned as it is, apart from the newline removal.
        List<string> lstBadWords = UEGlobal.GetGame() == null ? null : UEGlobal.GetGame().LstBadWords;
        if (lstBadWords == null || lstBadWords.Count <= 0)
        {
            return input;
        }
        // resList gathers masks from every matching word; each word is matched against the
        // unmasked input, so overlapping words still mask their whole spans.
        char[] resList = input.ToCharArray();
        string strRestr = string.Empty;
        for (int i = 0; i < lstBadWords.Count; ++i)
        {
            if (string.IsNullOrEmpty(lstBadWords[i]))
            {
                continue;
            }
            else
            {
                // Entries that do not appear in the input are skipped without building a mask.
                if (input.Contains(lstBadWords[i]))
                {
                    strRestr = string.Empty;
                    // The mask has the same length as the bad word, so Replace keeps every
                    // character at its original index.
                    for (int j = 0; j < lstBadWords[i].Length; ++j)
                    {
                        strRestr += "*";
                    }
                    // Replace masks every occurrence; for example, input "abcbc" with bad word
                    // "bc" gives "a****".
                    strRestr = input.Replace(lstBadWords[i], strRestr);
                    // Copies star positions into resList; any stars already in the input are
                    // copied back onto themselves.
                    for (int k = 0; k < strRestr.Length; ++k)
                    {
                        if (strRestr[k] == '*')
                        {
                            resList[k] = '*';
                        }
                    }
                }
            }
        }
        // Returns the union of all masks applied to the newline-free input.
        return new string(resList);
    }
    #endregion

    /// <summary>
    /// Loaded on first use by IsFakeBountyTask and then kept for the rest of the process.
    /// </summary>
    private static List<UIDataBountyTaskFake> bountyFakeData = null;

    /// <summary>
    /// ID为taskID的任务是不是假任务
    /// </summary>
    /// <returns><c>true</c>, if fake bounty task was ised, <c>false</c> otherwise.</returns>
    /// <param name="taskID">Task I.</param>
    public static bool IsFakeBountyTask(uint taskID)
    {
        // If the loader returns null, the field stays null and loading is tried again on the next
        // call.
        if (bountyFakeData == null)
        {
            bountyFakeData = UIDataUtil.GetLstBountyTaskFake();
        }
        if (bountyFakeData != null)
        {
            for (int i = 0; i < bountyFakeData.Count; ++i)
            {
                // The uint ID is cast to int to match the table's taskId field.
                if (bountyFakeData[i].taskId == (int)taskID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static UERobot GetRobot()
    {
        UEHostUser user = GetHostUser();
        if (user != null)
            return user.Robot;
        return null;
    }

    public static bool IsRobotRunning()
    {
        UERobot robot = GetRobot();
        // False when there is no host user, no robot, or the robot is not running.
        return robot != null && robot.IsRunning();
    }

    public static UELatestGame GetLatestGame()
    {
        UEHostUser user = GetHostUser();
        return user == null ? null : user.LatestGame;
    }

    public static UELeague GetHostLeague()
    {
        UEHostPlayer player = GetHostPlayer();
        return player == null ? null : player.GetLeague();
    }

    public static bool IsCamGame2DMode()
    {
        // True only when the current camera controller is the game camera and the config's 2D flag
        // is set.
        UEGameCamCtrl cam = GetCamCtrlMan() == null ? null : GetCamCtrlMan().GetCurCtrlAsGame();
        return cam != null && GetGame().Config.GameSet.isGameCam2DMode;
    }

    /// <summary>
    /// Returns -1 with no host player, unlike GetHostPlayerLevel, which returns 0.
    /// </summary>
    public static int GetPlayerLevel()
    {
        UEHostPlayer player = GetHostPlayer();

        if (player == null)
        {
            return -1;
        }
        return player.Level;
    }

    /// <summary>
    /// Adventure level is stored as one of the host player's reputation values; 0 without a host
    /// player.
    /// </summary>
    public static int GetHostAdventureLv()
    {
        UEHostPlayer player = GetHostPlayer();
        if (player != null)
            return player.GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_REPU_ADVENTURE_LEVEL);
        return 0;
    }

    public static UEHostDef.HostProp GetHostProp()
    {
        UEHostPlayer player = GetHostPlayer();
        return (player == null ? null : player.ExtProp);
    }

    public static UEQuickActionMan GetQuickActionMan()
    {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.QuickActionMan;
    }

    public static UERedPointMan GetRedPointMan() {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.RedPointMan;
    }

    public static UERedPacketMan GetRedPacketMan() {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.RedPacketMan;
    }

    public static UELinkOperateMan GetLinkOperateMan()
    {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.LinkOperateMan;
    }

    public static UEExpCompensationMan GetExpCompensation()
    {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.ExpCompensation;
    }

    /// <summary>
    /// Read from the contribution reputation slot; 0 without a host player.
    /// </summary>
    public static int GetHostUsingContribute()
    {
        UEHostPlayer player = GetHostPlayer();
        if (player != null)
            return player.GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_REPU_CONTRIBUTION);
        return 0;
    }

    /// <summary>
    /// 日常任务完成度，格式，已经完成/总共数量
    /// </summary>
    /// <returns>The bounty task state</returns>
    public static string GetBountyTaskFinishState()
    {
        // Builds the list of tasks to count; IsBountyTaskFinished repeats the same steps.
        List<uint> taskIDLst = new List<uint>();
        int lv = GetHostAdventureLv();
        List<UIDataBountyTaskFake> datasFake = UIDataUtil.GetLstBountyTaskFake();
        if (datasFake != null)
        {
            for (int j = 0; j < datasFake.Count; j++)
            {
                // Fake bounty tasks are kept only when their adventure level equals the host's
                // current adventure level.
                if (datasFake[j].adventureLV == lv)
                {
                    taskIDLst.Add((uint)datasFake[j].taskId);
                }
            }
        }

        // When no fake task matches that level, every real bounty task from the UI data is counted
        // instead.
        if (taskIDLst.Count < 1)
        {
            List<UIDataBountyTask> datas = UIDataUtil.GetLstBountyTask();
            if (datas != null)
            {
                for (int i = 0; i < datas.Count; ++i)
                {
                    taskIDLst.Add((uint)datas[i].taskID);
                }
            }
        }

        UEHostTask myTask = GetHostTaskMan();
        if (myTask != null)
        {
            int bountyTaskCount = 0;
            for (int i = 0; i < taskIDLst.Count; ++i)
            {
                if (myTask.IsTaskComplete(taskIDLst[i]))
                {
                    bountyTaskCount++;
                }
            }
            // Returns completed/total, for example "3/5" when three of five listed tasks are done;
            // empty string when there is no task manager.
            return bountyTaskCount + "/" + taskIDLst.Count;
        }
        return string.Empty;
    }

    /// <summary>
    /// 日常任务是否已经被完成
    /// </summary>
    /// <returns><c>true</c> if this instance is bounty task finished; otherwise, <c>false</c>.</returns>
    public static bool IsBountyTaskFinished()
    {
        // Same task list as GetBountyTaskFinishState: fake tasks for the current adventure level,
        // otherwise all real bounty tasks.
        List<uint> taskIDLst = new List<uint>();
        int lv = GetHostAdventureLv();
        List<UIDataBountyTaskFake> datasFake = UIDataUtil.GetLstBountyTaskFake();
        if (datasFake != null)
        {
            for (int j = 0; j < datasFake.Count; j++)
            {
                if (datasFake[j].adventureLV == lv)
                {
                    taskIDLst.Add((uint)datasFake[j].taskId);
                }
            }
        }

        if (taskIDLst.Count < 1)
        {
            List<UIDataBountyTask> datas = UIDataUtil.GetLstBountyTask();
            if (datas != null)
            {
                for (int i = 0; i < datas.Count; ++i)
                {
                    taskIDLst.Add((uint)datas[i].taskID);
                }
            }
        }

        UEHostTask myTask = GetHostTaskMan();
        if (myTask != null)
        {
            int bountyTaskCount = 0;
            for (int i = 0; i < taskIDLst.Count; ++i)
            {
                if (myTask.IsTaskComplete(taskIDLst[i]))
                {
                    bountyTaskCount++;
                }
            }
            // With an empty list the count is 0 >= 0, so this returns true whenever a task manager
            // exists.
            return bountyTaskCount >= taskIDLst.Count;
        }
        return false;
    }

    public static int[] GetAdventureLVFinishedStates()
    {
        // Slot 0 counts entries with the hard task done, slot 1 those with only the simple task
        // done, and slot 2 those with neither.
        int[] STATE_COUNT = new int[3];

        for (int j = 0; j < STATE_COUNT.Length; j++)
        {
            STATE_COUNT[j] = 0;
        }

        // Without adventure data or a task manager, all three counts stay 0.
        List<UIDataAdventure> adventureDatas = UIDataUtil.GetLstAdventure();
        if (adventureDatas == null)
        {
            return STATE_COUNT;
        }
        UEHostTask myTask = GetHostTaskMan();
        if (myTask == null)
        {
            return STATE_COUNT;
        }

        for (int i = 0; i < adventureDatas.Count; ++i)
        {
            bool simple = myTask.IsTaskComplete((uint)adventureDatas[i].simple_id);
            bool hard = myTask.IsTaskComplete((uint)adventureDatas[i].hard_id);

            // Hard completion takes priority; four entries where one has hard done, two have only
            // simple done and one has neither give [1, 2, 1].
            if (hard)
            {
                STATE_COUNT[0]++;
            }
            else if (simple)
            {
                STATE_COUNT[1]++;
            }
            else
            {
                STATE_COUNT[2]++;
            }
        }
        return STATE_COUNT;
    }

    //获取图集管理器
    public static UIAtlasMan GetAtlasMan()
    {
        return UIAtlasMan.Instance;
    }

    /// <summary>
    /// Returns an empty string when there is no host, no extended props, no master array, or the
    /// branch lies outside 0 to Length-1.
    /// </summary>
    public static string GetHostMatsterStr(int branch)
    {
        string str = string.Empty;
        UEHostPlayer player = GetHostPlayer();
        if (player != null && player.ExtProp != null)
        {
            if (player.ExtProp.master != null && branch < player.ExtProp.master.Length && branch >= 0)
            {
                return UEGlobal.GetMasterOrResistString(player.ExtProp.master[branch]);
            }
        }
        return str;
    }

    /// <summary>
    /// Same bounds checks as GetHostMatsterStr, reading the resist array.
    /// </summary>
    public static string GetHostResistStr(int branch)
    {
      string str = string.Empty;
      UEHostPlayer player = GetHostPlayer();
        if (player != null && player.ExtProp != null)
        {
            if (player.ExtProp.resist != null && branch < player.ExtProp.resist.Length && branch >= 0)
            {
                return UEGlobal.GetMasterOrResistString(player.ExtProp.resist[branch]);
            }
        }
        return str;
    }

    /// <summary>
    /// Converts with GetMasterOrResistFloat and appends "%", so 150 gives "7.5%".
    /// </summary>
    public static String GetMasterOrResistString(int val)
    {
        return GetMasterOrResistFloat(val).ToString() + "%";
    }

    /// <summary>
    /// 服务端的数值格式转化成百分比
    /// </summary>
    /// <returns>The master or resist float.</returns>
    /// <param name="val">Value.</param>
    public static float GetMasterOrResistFloat(int val)
    {
        // The two steps together scale the value by 0.05: 150 becomes 15000 and then 7.5.
        val = val * 100;
        float temp = val * 0.0005f;

        // Rounded to four decimal places before the cast back to float.
        float res = (float)Math.Round(temp, 4);
        return res;
    }

    /// <summary>
    /// True only for indices 20 to 29, 62 to 63 and 74 to 77, inclusive; every other index returns
    /// false.
    /// </summary>
    public static bool IsMasterOrResist(int index)
    {
        if (index >= 20 && index <= 29)
        {
            return true;
        }
        if (index >= 62 && index <= 63)
        {
            return true;
        }
        if (index >= 74 && index <= 77)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 清除平台数据保护信息
    /// </summary>
    public static void ClearAllPlatformInfo()
    {
        // Clears the team-dungeon, arena, blood-arena and player-transform managers, each skipped
        // when it is missing.
        UETeamDungeonMan teamDungeontMan = UEGlobal.GetTeamDungeonMan();
        if (teamDungeontMan != null)
        {
            teamDungeontMan.ClearAllInfo();
        }
        UEArenaMan arenaMan = UEGlobal.GetArenaMan();
        if (arenaMan != null)
        {
            arenaMan.ClearAllInfo();
        }
        UEBloodArenaMan bloodArenaMan = UEGlobal.GetBloodArenaMan();
        if (bloodArenaMan != null)
        {
            bloodArenaMan.ClearAllInfo();
        }
        UEPlayerTransformMan playerTransformMan = UEGlobal.GetPlayerTransformMan();
        if (playerTransformMan != null)
        {
            playerTransformMan.ClearAllInfo();
        }
    }

    /// <summary>
    /// Null when the UI manager or the target main dialog is not present.
    /// </summary>
    public static DlgTarget GetCurTargetUI()
    {
        if (UEGlobal.GetUIMan() != null)
        {
            DlgTargetMain mainDlg = UEGlobal.GetUIMan().GetDialog<DlgTargetMain>();
            if (mainDlg != null)
            {
                return mainDlg.GetCurTarget();
            }
        }
        return null;
    }

    public static UETipTweenMan GetTipTweenMan()
    {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.TipTweenMan;
    }

    public static bool IsSessionGameState()
    {
        UESession session = GetSession();
        return session != null && session.IsSessionGameState();
    }

    /// <summary>
    /// 基于角色的黑名单
    /// </summary>
    /// <returns><c>true</c>, if in black list was ised, <c>false</c> otherwise.</returns>
    public static bool IsInBlackList(long playerID)
    {
        // Non-player IDs are never treated as blacklisted; for player IDs the friend manager
        // decides, and false when it is missing.
        if (UENetDef.IsPlayerID(playerID))
        {
            UEFriendMan FriendMan = GetFriendMan();
            return FriendMan != null && FriendMan.IsInBlackList(playerID);
        }
        return false;
    }

    public static UEAuctionMan GetAuctionMan()
    {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.AuctionMan;
    }
    public static UEWelfareMan GetWelfareMan()
    {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.WelfareMan;
    }

    public static UEActivityMan GetActivityMan() {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.ActivityMan;
    }

    public static UELeagueActivityMan GetLeagueActivityMan() {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.LeagueActivityMan;
    }

    public static UESceneInfoMan GetSceneInfoMan()
    {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.SceneInfoMan;
    }

    //获得查看角色信息管理器
    public static UEPlayerInfoCache GetPlayerInfoCache()
    {
        UEHostUser User = GetHostUser();
        return User == null ? null : User.PlayerInfoCache;
    }

    // 提示管理器
    public static UEHelpHintMan GetHelpHintMan()
    {
        UEHostUser user = GetHostUser();
        return user == null ? null : user.HelpHintMan;
    }

    //获得离线挂机管理器
    public static UEHangUpTick GetUEHangUpTick()
    {
        UEHostUser user = GetHostUser();
        return user == null ? null : user.HangupTick;
    }

    public static UETitleMan GetTitleMan() {
        // Comes from the title manager's own static accessor rather than from the host user.
        return UETitleMan.Get();
    }

    public static UEFightPowerMan GetFightPowerMan()
    {
        UEHostUser user = GetHostUser();
        return user == null ? null : user.FightPower;
    }


    /// <summary>
    /// 退出游戏
    /// </summary>
    public static void ExitGame()
    {
        UELogMan.LogMsg("ExitGame!!!!", LoggerFile.LF_DEFAULT);

        // Looks the frame up by GameObject name, so renaming that object in the scene makes this
        // take the not-found branch.
        GameObject objMainFrame = GameObject.Find("MainFramework");
        if (objMainFrame != null)
        {
            // Destroyed immediately rather than at the end of the frame.
            GameObject.DestroyImmediate(objMainFrame);
            UELogMan.LogError("Mainframe is null!", LoggerFile.LF_DEFAULT);
        }
        else
        {
            UELogMan.LogError("Can not find MainFramework obj!", LoggerFile.LF_DEFAULT);
        }
    }

    /// <summary>
    /// 是否使用渠道sdk
    /// </summary>
    public static bool IsUseChannelSDK() {
        // The platform's ForceNoSDK flag overrides the game ID check below.
        if (UEPlatform.Platform.ForceNoSDK)
            return false;

        GAME_ID gameIndex = UEPlatform.Platform.GameID;

        // Compares the numeric value of the platform game ID; 100 and above count as channel-SDK
        // builds.
        return (int)gameIndex >= 100;
    }

    /// <summary>
    /// 是否是自建sdk登录
    /// </summary>
    public static bool IsSelfSDKLogin()
    {
        // Only the SDKSouthEast implementation can report a self-built SDK login; every other SDK
        // type returns false.
        SDKMan sdkMan = SDKMan.GetInstance();
        if (sdkMan is PlatformSDK.SDKSouthEast)
        {
            PlatformSDK.SDKSouthEast sdkSouthEast = sdkMan as PlatformSDK.SDKSouthEast;
            return sdkSouthEast && sdkSouthEast.IsSelfSDKLogin();
        }
        return false;
    }

    /// <summary>
    /// 是否使用udp
    /// </summary>
    public static bool UseUDP()
    {
        // Read straight from the platform settings; BuyItem uses it to decide whether to buy
        // through the SDK.
        return UEPlatform.Platform.UseUDP;
    }

    public static void BackToLogin()
    {
        // The login state is set before ReLogin is started.
        UELogin.Get().SetLoginState(3);
        UEC2SDlv.ReLogin(false);
    }

    public static bool IsLimited(int limitId)
    {
        // An unknown limit ID means no restriction.
        UIDataGeneralLimit limitConfig = UIDataUtil.GetGeneralLimit(limitId);
        if (limitConfig == null)
        {
            return false;
        }
        return IsLimited(limitConfig);
    }

    public static bool IsLimited(UIDataGeneralLimit limitConfig)
    {
        if (limitConfig == null)
        {
            return false;
        }
        // With no host player the level reads 0, so any positive limitLv counts as limited.
        if (limitConfig.limitLv > GetHostPlayerLevel())
        {
            return true;
        }
        // limitTask 0 means no task requirement; the task check is also skipped when there is no
        // task manager.
        if (limitConfig.limitTask != 0 && GetHostTaskMan() != null)
        {
            if (!GetHostTaskMan().IsTaskComplete((uint)limitConfig.limitTask))
            {
                return true;
            }
        }
        // The adventure-level requirement is checked only with a host player present and a
        // positive limit, for example limit 3 against adventure level 2 returns true.
        if (GetHostPlayer() != null)
        {
            if (limitConfig.limitAdventureLevel > 0)
            {
                int adventureLV = GetHostPlayer().GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_REPU_ADVENTURE_LEVEL);
                if (limitConfig.limitAdventureLevel > adventureLV)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static string GetLimitedErrorTip(int limitId)
    {
        string errorTip = string.Empty;
        List<UIDataUnLock> unlockConfigs = UIDataUtil.GetLstUnLock();
        // Scans the whole list without stopping, so when several unlock entries share the ID the
        // last one's tip wins; empty when none match.
        for (int i = 0; i < unlockConfigs.Count; ++i)
        {
            if (unlockConfigs[i].limitId == limitId)
            {
                errorTip = unlockConfigs[i].errorTip;
            }
        }
        return errorTip;
    }


    // @brief: 充值咯，注意，这个接口要跟着平台走
    public static void BuyItem(string itemId) {
        // Purchasing needs the welfare manager, which is also used below to check the item's
        // linked activity.
        UEWelfareMan welfareMan = UEGlobal.GetWelfareMan();
        if (welfareMan == null) {
            return;
        }


        UEChargeConf.ItemConf buyitem = null;
        // Looks up the charge entry by the string item ID; unknown IDs end the call silently.
        UEChargeConf chargeConf = GetXmlConfigMan().GetConfig<UEChargeConf>(UEXmlConfigMan.ConfigType.Charge);
        if (chargeConf != null) {
            buyitem = chargeConf.GetChargeItemData(itemId);
        }

        if (buyitem == null) {
            return;
        }

        // When the item's activity is running and GetCardLeftDays returns 0 or more, the purchase
        // is not started.
        UEWelfareActivity curActivityInfo = welfareMan.GetActivityByID(buyitem.activityID) as UEWelfareActivity;
        if (curActivityInfo != null)
        {
            if (curActivityInfo.GetState() == UEActivityBase.ActivityState.Doing)
            {
                int leftDays = curActivityInfo.GetCardLeftDays();
                if (leftDays >= 0)
                {
                    return;
                }
            }
        }

        // Session, host player and treasure are all needed for the IDs and cash value sent to the
        // SDK.
        if (UEGlobal.GetSession() == null || UEGlobal.GetHostPlayer() == null || UEGlobal.GetHostTreasure() == null) {
            return;
        }

        // With the debug showID flag on, a toast shows which item is being bought.
        if (UEGlobal.GetConfig().DebugSet.showID) {
            UEGlobal.ShowNotify("try to buy " + itemId);
        }

        // Server cluster ID and character ID are passed to the SDK as decimal strings.
        string listID = UEGlobal.GetSession().curSever.ServerClusterId.ToString();
        string curPlayerID = UEGlobal.GetSession().CharacterID.ToString();


        // The SDK purchase runs only for UDP or channel-SDK builds; otherwise the method does
        // nothing after the checks.
        if (UseUDP() || IsUseChannelSDK())
        {
            // The host's current cash goes to the SDK as a string, together with the localized
            // name of the cash currency.
            string strCash = UEGlobal.GetHostTreasure().Cash.ToString();
            {
                string gameMoneyName = UEGlobal.GetString("CASH");
                SDKMan.GetInstance().Purchase(curPlayerID, listID, buyitem.itemID, buyitem.itemName, buyitem.itemDes,
                    buyitem.itemPrice, buyitem.cashAdd, gameMoneyName, buyitem.priceRate, strCash, (int)buyitem.itemType);
            }
            return;
        }
    }

    /// <summary>
    /// True only for the two online types that reach the central server; false with no game.
    /// </summary>
    public static bool IsServerCentral() {
        UEGame curgame = UEGlobal.GetGame();
        if (curgame != null) {
            if (curgame.OnlineType == UEGame.ONLINE_TYPE.CS_TO_CENTRALCS || curgame.OnlineType == UEGame.ONLINE_TYPE.DIRECT_TO_CENTRAILCS) {
                return true;
            }
            return false;
        }
        return false;
    }

    public static bool DoLeagueOwnMap(long leagueID) {
        UEGameRun gamerun = UEGlobal.GetGameRun();
        if (gamerun != null) {
            // Scans every map-to-league entry and returns true on the first one whose owning
            // league ID matches.
            Dictionary<int, LANRAREL.Rpcdata.MapOwnerLeague>.Enumerator etor = gamerun.MapIDLeagugeOccupationID.GetEnumerator();
            while (etor.MoveNext()) {
                if (etor.Current.Value.league_id == leagueID) {
                    return true;
                }
            }

        }
        return false;
    }

    /// <summary>
    /// 停止录音
    /// </summary>
    public static void StopRecordVoice() {
        // Stops recording in both the voice-send dialog and the chat-input dialog, whichever of
        // them is present.
        DlgMainSendVoice dlginput = UEGlobal.GetUIMan().GetDialog<DlgMainSendVoice>();
        if (dlginput != null) {
            dlginput.StopRecording();
        }
        DlgChatInput dlgInput = UEGlobal.GetUIMan().GetDialog<DlgChatInput>();
        if (dlgInput != null)
        {
            dlgInput.StopRecording();
        }
    }

    /// <summary>
    /// Gets the occupation league name.
    /// </summary>
    /// <returns>The occupation league name.</returns>
    /// <param name="MapId">Map identifier.</param>
    public static string GetOccupationLeagueName(int MapId) {
        LANRAREL.Rpcdata.MapOwnerLeague league;
        UEGameRun gameRun = UEGlobal.GetGameRun();
        // Null when there is no game run, no occupation map, no entry for the map, or a null
        // entry.
        if (gameRun != null && gameRun.MapIDLeagugeOccupationID != null && gameRun.MapIDLeagugeOccupationID.TryGetValue(MapId, out league) && league != null) {

            // The league name is decoded from the RPC field with the "UNICODE" encoding.
            return league.league_name.getString("UNICODE");
        }

        return null;
    }

    public static long GetOccupationLeagueID(int MapId)
    {
        // Same lookup as GetOccupationLeagueName; returns 0 when the map has no occupying league.
        LANRAREL.Rpcdata.MapOwnerLeague league;
        UEGameRun gameRun = UEGlobal.GetGameRun();
        if (gameRun != null && gameRun.MapIDLeagugeOccupationID != null && gameRun.MapIDLeagugeOccupationID.TryGetValue(MapId, out league) && league != null)
        {

            return league.league_id;
        }

        return 0;
    }

    /// <summary>
    /// 家族占领了大明宫
    /// </summary>
    /// <param name="leagueId">League identifier.</param>
    public static bool IsLeagueOccupation(long leagueId) {
        UEGameRun gameRun = UEGlobal.GetGameRun();
        if (gameRun != null && gameRun.MapIDLeagugeOccupationID != null) {
            // Same scan as DoLeagueOwnMap, but guarding against a missing dictionary and null
            // entries.
            var etor = gameRun.MapIDLeagugeOccupationID.GetEnumerator();
            while (etor.MoveNext())
            {
                var pair = etor.Current;
                if (pair.Value != null)
                {
                    if (etor.Current.Value.league_id == leagueId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Any resource load level other than High counts as a low-level device.
    /// </summary>
    public static bool IsLowLevelDevice()
    {
        if (UEMainFrame.GetResourceLoadLevel() == UEMainFrame.ResourceLoadLevel.High)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 能否选择/改变分支
    /// </summary>
    /// <returns></returns>
    public static bool CanChangeBranch() {
        // Branch selection opens once adventure level reaches 3; with no host player the level
        // reads 0, so it stays closed.
        return UEGlobal.GetHostAdventureLv() >= 3;
    }

    /// <summary>
    /// UI加载Asset
    /// </summary>
    /// <param name="resPath">Res path.</param>
    /// <param name="callback">Callback.</param>
    /// <param name="ignoretSetting">If set to <c>true</c> ignoretSetting.</param>
    public static bool GetUIAsset(string resPath, Action<string, object> callback, bool ignoreSetting = false)
    {
        // A blocked asset still gets its callback, run before returning false with a null asset,
        // so callers waiting on it are not left hanging.
        if (!CanLoadAsset(resPath, ignoreSetting))
        {
            if (callback != null) {
                callback (resPath, null);
            }
            return false;
        }

        // The localized variant of the path is preferred when the resource manager has it;
        // otherwise the original path is loaded.
        string locPath = UELanguage.Get().GetLocalizeFilePath(resPath);
        if (BelraVexRoot.ResMgr.HasAsset(locPath))
        {
            return UEUITools.GetAsset(locPath, callback);
        }
		return UEUITools.GetAsset(resPath, callback);
    }

    /// <summary>
    /// Only UI textures whose path starts with this prefix are subject to the texture-loading
    /// setting.
    /// </summary>
    const string TEXTURES_PATH = "Interface&Atlas&Textures";
    private static bool CanLoadAsset(string resPath, bool ignoreSetting = false)
    {
        // Other paths, null or empty paths, and calls with ignoreSetting set skip the check and
        // are allowed.
        if (!string.IsNullOrEmpty(resPath) && resPath.StartsWith(TEXTURES_PATH) && !ignoreSetting)
        {
            if (UEGlobal.GetConfig() != null && !UEGlobal.GetConfig().SysSet.IsLoadUITexture)
            {
                // When UI textures are turned off, only textures listed in ConstTextures may still
                // load; a null list leaves everything allowed.
                if (DetailSetting.ConstTextures != null)
                {
                    for (int i = 0; i < DetailSetting.ConstTextures.Count; ++i)
                    {
                        // Allowed when a ConstTextures entry contains the requested path as a
                        // substring.
                        if (!string.IsNullOrEmpty(DetailSetting.ConstTextures[i]) && DetailSetting.ConstTextures[i].Contains(resPath))
                        {
                            return true;
                        }
                    }
                    // Texture loading is off and no ConstTextures entry matched, so the texture is
                    // blocked.
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// UI模型
    /// </summary>
    /// <returns><c>true</c>, if can load UI model was ised, <c>false</c> otherwise.</returns>
    /// <param name="modelID">Model I.</param>
    public static bool CanLoadUIModel(UEConfig.UIModelID modelID)
    {
        // Blocks a model only when config is present, the model ID indexes inside IsLoadUIModels
        // and that flag is false; everything else is allowed.
        if (UEGlobal.GetConfig() != null && (int)modelID >= 0 && UEGlobal.GetConfig().SysSet.IsLoadUIModels != null && (int)modelID < UEGlobal.GetConfig().SysSet.IsLoadUIModels.Length && !UEGlobal.GetConfig().SysSet.IsLoadUIModels[(int)modelID])
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 加载所有UI特效
    /// </summary>
    /// <returns><c>true</c>, if UI effect was added, <c>false</c> otherwise.</returns>
    /// <param name="name">Name.</param>
    /// <param name="parent">Parent.</param>
    /// <param name="callback">Callback.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="depth">Depth.</param>
    public static bool AddUIEffect(string name, Transform parent, DelegateAddEffect callback = null, object param = null, int depth = -1)
    {
        // Returns true once the add request is handed to the UI manager, before it finishes.
        if (CanLoadEffect(name))
        {
            UEGlobal.GetUIMan().AddEffect(name, parent, callback, param, depth);
            return true;
        }
        else
        {
            // When blocked, the callback still receives a UIEffect built from the same arguments,
            // so the caller's completion logic runs.
            if (callback != null)
            {
                callback(new UIEffect(name, parent, callback, param, depth));
            }
        }
        return false;
    }

    /// <summary>
    /// 加载所有场景特效
    /// </summary>
    /// <returns>The scene effect.</returns>
    /// <param name="param">Parameter.</param>
    public static UEEffect AddSceneEffect(EffectParam param)
    {
        // A null param, or a blocked effect name, returns null without touching the scene.
        if(param != null && CanLoadEffect(param.Name))
        {
            return UEScene.AddSceneEffect(param);
        }
        return null;
    }

    /// <summary>
    /// 加载所有实体特效
    /// </summary>
    /// <returns>The entity effect.</returns>
    /// <param name="entity">Entity.</param>
    /// <param name="param">Parameter.</param>
    public static long AddEntityEffect(UEActorEntity entity, EffectParam param)
    {
        // Returns the ID from the entity's AddEffect, or -1 when there is no entity or the effect
        // is blocked.
        if (entity != null && CanLoadEffect(param.Name))
        {
            return entity.AddEffect(param);
        }
        return -1;
    }

    /// <summary>
    /// 能否加载特效
    /// </summary>
    /// <returns><c>true</c>, if load effect was canned, <c>false</c> otherwise.</returns>
    /// <param name="name">Name.</param>
    private static bool CanLoadEffect(string name)
    {
        // Effects not found in the detail list are always allowed; listed ones follow their
        // IsLoadEffects flag.
        int effectIndex = GetEffectIndex(name);
        if (effectIndex >= 0 && !CanLoadEffectByIndex(effectIndex))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 找出特效在列表里面的index
    /// </summary>
    /// <returns>The effect index.</returns>
    /// <param name="name">Name.</param>
    static int GetEffectIndex(string name)
    {
        // Null or empty names return -1, which CanLoadEffect treats as allowed.
        if (string.IsNullOrEmpty(name))
        {
            return -1;
        }
        if (DetailSetting.EffectList != null)
        {
            for (int i = 0; i < DetailSetting.EffectList.Count; ++i)
            {
                // The first list entry that contains the name as a substring wins, so a short name
                // can match a longer entry, such as "hit" inside "fx_hit_big".
                if (!string.IsNullOrEmpty(DetailSetting.EffectList[i]) && DetailSetting.EffectList[i].Contains(name))
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// 检查特效数组根据index，是否可以加载那个index特效
    /// </summary>
    /// <returns><c>true</c>, if load effect by index was canned, <c>false</c> otherwise.</returns>
    /// <param name="effectIndex">Effect index.</param>
    static bool CanLoadEffectByIndex(int effectIndex)
    {
        // Blocks only when config is present, the index is inside IsLoadEffects and that flag is
        // false.
        if (UEGlobal.GetConfig() != null && effectIndex >= 0 && UEGlobal.GetConfig().SysSet.IsLoadEffects != null && effectIndex < UEGlobal.GetConfig().SysSet.IsLoadEffects.Length && !UEGlobal.GetConfig().SysSet.IsLoadEffects[effectIndex])
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// 统一管理除了公会名字的颜色
    /// </summary>
    /// <returns>The league name color.</returns>
    /// <param name="LeagueId">League identifier.</param>
    public static Color32 GetLeagueNameColor(long LeagueId)
    {
        // Color index 1 when the league owns map ID 9, 2 when it owns some other map, and 0 when
        // it owns none.
        if (IsLeagueOccupation(LeagueId))
        {
            if (UEGlobal.GetOccupationLeagueID(9) == LeagueId)
            {
                return UEUtility.GetLeagueNameColor(1);
            }
            else
            {
                return UEUtility.GetLeagueNameColor(2);
            }
        }
        else
        {
            return UEUtility.GetLeagueNameColor(0);
        }
    }

    //公会boss管理器
    public static UELeagueBossMan GetLeagueBossMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.LeagueBossMan; }

    //血祭管理器
    public static UESacrificeMan GetSacrificeMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.SacrificeMan; }

    //血统管理器
    public static UESkillBloodMan GetSkillBloodMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.SkillBloodMan; }

    //公会技能管理器
    public static UESkillLeagueMan GetSkillLeagueMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.SkillLeagueMan; }

    //结婚信息管理器
    public static UEHostMarry GetHostMerry() { UEHostUser user = GetHostUser(); return user == null ? null : user.HostMarry; }

    //尸魂界管理器
    public static UEPKWatchMan GetPKWatchMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.PKWatchMan; }

    /// <summary>
    /// 登出接口
    /// </summary>
    /// <param name="type"></param>
    /// <param name="offlineRobot">是否是离线挂机登出</param>
    public static void LogOut(UENetDef.LOGOUT_TYPE type, bool offlineRobot = false)
    {
        //清除客户端命令
        UEC2SCmd.GetCmdCache().RemoveAllCmds();

        // BACKLOGIN stays in effect for any logout type not handled below.
        UEMainFrame.LOGOUT_TYPE curType = UEMainFrame.LOGOUT_TYPE.BACKLOGIN;
        // LOGOUT_CLIENT_FORCE and LOGOUT_FULL close the session before the frame logs out, and
        // only LOGOUT_HALF can end the call early.
        switch (type)
        {
            case UENetDef.LOGOUT_TYPE.LOGOUT_CLIENT_FORCE:
                {
                    //强制退出时
                    UESession session = UEGlobal.GetSession();
                    if (session != null)
                    {
                        //主动关闭，因为frame要redirect session
                        session.Close();
                    }
                    curType = UEMainFrame.LOGOUT_TYPE.EXIT;
                }
                break;
            case UENetDef.LOGOUT_TYPE.LOGOUT_HALF:
                {
                    // During a line change the method returns here, so LogoutGame, the change-line
                    // reset and the occupation clear below are all skipped.
                    if (GetServerListMan().ChangeLine)
                        return;
                    //退回到选角界面
                    curType = UEMainFrame.LOGOUT_TYPE.RESELROLE;

                }
                break;
            case UENetDef.LOGOUT_TYPE.LOGOUT_FULL:
                {
                    //主动关闭，因为frame要redirect session
                    UESession session = UEGlobal.GetSession();
                    if (session != null)
                    {
                        session.Close();
                    }
                    // A full logout leads to DATAMIGRATE only when binding a third-party account
                    // is allowed and the logout was not started by the offline robot.
                    if (UEDistrictConf.CanBindThirdPartyAccount() && !offlineRobot)
                        curType = UEMainFrame.LOGOUT_TYPE.DATAMIGRATE;
                    else
                        curType = UEMainFrame.LOGOUT_TYPE.EXIT;
                }
                break;
        }

        // The chosen type is passed to the main frame, which carries out the logout.
        UEMainFrame.Get().LogoutGame(curType);

        // Change-line data is reset after every logout that reaches this point.
        GetServerListMan().ResetChangeLineInfo();

        var gameRun = UEGlobal.GetGameRun();
        // Clearing the map-to-league table keeps occupation colors and names from carrying over to
        // the next session.
        if(gameRun != null && gameRun.MapIDLeagugeOccupationID != null) {
            gameRun.MapIDLeagugeOccupationID.Clear();
        }
    }

    //兑换随机墨蓝翠
    public static UEExchangeRandomMan GetExchangeRandomMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.ExchangeRandomMan; }

	//获取 AddonPackID对应addon列表
	public static List<AddonProp> GetAddonPropsByAddonPackID(uint addonPackID)
	{
		// This and the addon helpers below pass straight through to UEPropUtil.
		return UEPropUtil.GetAddonPropsByAddonPackID(addonPackID);
	}

	public static List<string> GetAddonPropsDescByAddonPackID(uint addonPackID)
	{
		return UEPropUtil.GetAddonPropsDescByAddonPackID(addonPackID);
	}
	//获取addonPackIDs 对应 的战力
	public static int GetFightPowerByAddonPackIDs(List<uint> addonPackIDs) {
		return UEPropUtil.GetFightPowerByAddonPackIDs (addonPackIDs);
	}

	//获取 AddonPackID对应addon 的战力
	public static int GetFightPowerByAddonPackID(uint addonPackID) {
		return UEPropUtil.GetFightPowerByAddonPackID (addonPackID);
	}

	// 将addonPackIDs的列表对应的数值归类，合并相同数值的
	public static List<AddonProp> GetAddonPropsMergedByAddonPackIDs(List<uint> addonPackIDs)
	{
		return UEPropUtil.GetAddonPropsMergedByAddonPackIDs(addonPackIDs);
	}

    public static int GetPlayerMaxLevelLimit() {
        int level = 0;
        UEClientSpecialConf specialConf = GetClientSpecialConf();
        if (specialConf != null) {
            level = specialConf.PlayerMaxLevel;
        }
        else {
            // Defaults to 100 when the client special config is unavailable.
            level = 100;
        }
        return level;
    }

    /// <summary>
    /// 检测是否可以通过传送门传送
    /// </summary>
    /// <param name="sceneId"></param>
    /// <returns></returns>
    public static bool CheckChangeScene(int sceneId)
    {
        // Each check below returns false at the first failure; most failures show a localized
        // toast first.
        UEInstance conf = UEGlobal.GetInsanceConf();
        if (conf == null)
        {
            return false;
        }
        InstanceInfo info = conf == null ? null : conf.GetInstanceInfo(sceneId);
        if (info == null)
        {
            return false;
        }
        UEHostPlayer hostPlayer = GetHostPlayer();
        if (hostPlayer == null)
        {
            return false;
        }

        // A fighting host cannot use the portal.
        if (hostPlayer.Fighting)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("FIGHTING_NOT_JUMP_MAP"));
            return false;
        }

        // The toast shows the instance's required level.
        if (hostPlayer.Level < info.needLv)
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("JUMP_MAP_LV_LESS"), info.needLv.ToString()));
            return false;
        }

        //状态检查
        if (hostPlayer.FSM != null && hostPlayer.FSM.curState != null && hostPlayer.FSM.curState.idState == STATE_ID.STATE_WEDDINGPARADE)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("MARRY_PARADE_FORBIT"));
            return false;
        }

        // Inside the camp battle map, jumping to the configured camp scene ID is refused.
        UECampBattleMan campMan = UEGlobal.GetCampBattleMan();
        if (campMan.IsInCampBattleMap())
        {
            UIDataConstantConf campSceneData = UIDataUtil.GetConstantConf();
            if (campSceneData != null && campSceneData.campSceneId == sceneId)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CAMP_MAP_JUMP_ERRO"));
                return false;
            }
        }

        // Home maps also have to be in the host's list of opened home worlds.
        UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();
        if (homeMan != null && homeMan.IsInHomeMap(sceneId))
        {
            List<int> openWorldCfgIds = homeMan.GetOpenHomeWorldList();
            if (!openWorldCfgIds.Contains(sceneId))
            {
                InstanceInfo homeInfo = UEGlobal.GetInstanceInfo(sceneId);
                string worldName = null;
                if (homeInfo != null)
                {
                    worldName = homeInfo.Name;
                }
                // worldName stays null when the instance info is missing, and the toast is
                // formatted with it anyway.
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("HOME_NOT_OPEN"), worldName));
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 根据玩家ID获取角色信息，方便获得区组名字
    /// </summary>
    /// <param name="roleID"></param>
    /// <returns></returns>
    public static UEServerInfo GetServerInfoByPlayerID(long roleID, bool includeHide = false)
    {
        UEServerInfo serverInfo = null;
        if (UEGlobal.GetServerListMan() != null)
        {
            // The cluster ID is taken from the low 16 bits of the role ID, so 0x20007 gives
            // cluster 7.
            int roleClusterId = (int)(roleID & 0xFFFF);
            serverInfo = UEGlobal.GetServerListMan().GetServerInfoByOriginalClusterID(roleClusterId, includeHide);
        }
        return serverInfo;
    }

    public static string GetServerNameByPlayerID(long roleID)
    {
        // Hidden servers are included, so names of players from hidden servers still resolve; null
        // when no server matches.
        UEServerInfo serverInfo = UEGlobal.GetServerInfoByPlayerID(roleID, true);
        if (serverInfo != null)
        {
            return serverInfo.ServerName;
        }
        return null;
    }

    public static UEServerInfo GetHostPlayerServerInfo()
    {
        // With no host player the ID is 0, so this looks up cluster 0.
        return UEGlobal.GetServerInfoByPlayerID(UEGlobal.GetHostPlayerID());
    }

    public static string GetHostPlayerServerName()
    {
        return UEGlobal.GetServerNameByPlayerID(UEGlobal.GetHostPlayerID());
    }

    public static int GetHostPlayerClusterId()
    {
        UEServerInfo info = GetHostPlayerServerInfo();
        if (info != null)
        {
            return info.ServerClusterId;
        }
        // Returns -1 when the host's server cannot be found.
        return -1;
    }

    /// <summary>
    /// 是否是在家园上
    /// </summary>
    public static bool isInHomeLand()
    {
        // False when the config or its list of home-land instance IDs is missing.
        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
        if (conf == null || conf.homeLandInstanceIds == null)
        {
            return false;
        }

        if (UEGlobal.GetCurWorld() != null)
        {
            for (int i = 0; i < conf.homeLandInstanceIds.Length; i++)
            {
                // True when the current world's instance ID appears in the configured list.
                if (UEGlobal.GetCurWorld().InstanceID == conf.homeLandInstanceIds[i])
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same check as isInHomeLand, against the house instance IDs.
    /// </summary>
    public static bool isInHomeHouseInstance()
    {
        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
        if (conf == null || conf.houseInstanceIds == null)
        {
            return false;
        }

        if (UEGlobal.GetCurWorld() != null)
        {
            for (int i = 0; i < conf.houseInstanceIds.Length; i++)
            {
                if (UEGlobal.GetCurWorld().InstanceID == conf.houseInstanceIds[i])
                {
                    return true;
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// 是否有副本匹配正在进行
    /// </summary>
    public static bool isAnyTeamDungeonRegistered()
    {
        // Delegates to the team platform's static check.
        return UETeamPlatformBaseMan.IsHaveAnyTeamDungeonMatchRegistered();
    }

    public static UESpecialMapMan GetSpecialMapMan()
    {
        UEHostUser user = GetHostUser();
        if (user != null)
        {
            return user.SpecialMapMan;
        }
        return null;
    }
    public static DateTime GetHostReturnTime()
    {
        // 公元1年1月1日00 : 00:00 开始返回
        DateTime HostTime = new DateTime();
        // A default-constructed DateTime equals DateTime.MinValue.
        return HostTime;
    }

    //军衔管理器
    public static UEMilitaryTitleMan GetMilitaryTitleMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.MilitaryTitleMan; }

    /// <summary>
    /// Read from the military exploit reputation slot; 0 without a host player.
    /// </summary>
    public static int GetHostExploit()
    {
        UEHostPlayer player = GetHostPlayer();
        if (player != null)
            return player.GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_MILITARY_EXPLOIT);
        return 0;
    }

    /// <summary>
    /// Read from the feats reputation slot; 0 without a host player.
    /// </summary>
    public static int GetHostMeritorious()
    {
        UEHostPlayer player = GetHostPlayer();
        if (player != null)
        {
            return player.GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_FEATS);
        }
        return 0;
    }

    /// <summary>
    /// Returns an empty string when the military title manager is missing.
    /// </summary>
    public static string GetMilitaryTitleIconName(int bigLevel, int smallLevel)
    {
        UEMilitaryTitleMan titleMan = UEGlobal.GetMilitaryTitleMan();
        if (titleMan != null)
        {
            return titleMan.GetIconName(bigLevel, smallLevel);
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns an empty string when the military title manager is missing.
    /// </summary>
    public static string GetMilitaryTitleStageLevelDesc(int bigLevel, int smallLevel)
    {
        UEMilitaryTitleMan titleMan = UEGlobal.GetMilitaryTitleMan();
        if (titleMan != null)
        {
            return titleMan.GetStageLevelDesc(bigLevel, smallLevel);
        }
        return string.Empty;
    }

    //天启汇管理器
    public static UEHostApocalypseMaze GetApocalypseMazeMan() { UEHostUser user = GetHostUser(); return user == null ? null : user.ApocalypseMazeMan; }

    // 公共养成系统管理器	
    public static UECommonCultivateMan GetCommonCultivateMan()
    {
        // Null when there is no host user.
        UEHostUser user = GetHostUser();
        if (user != null)
            return user.CommonCultivateMan;

        return null;
    }
}
