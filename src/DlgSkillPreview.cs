/*
 * Shows a 3D preview of skills: a demo copy of the host player's character and a target NPC are
 * placed at marker transforms, and the shared viewport camera is moved to camPos. PlaySkillPreview
 * loads the skills bound to a profession, branch, button and rune into playData. Tick then plays
 * each skill's actions in turn, advancing whenever the current action stops, and after the last
 * skill it waits on cnt before starting over. PlayActionName switches to repeating one named
 * action, with the cnt delay between repeats. Playback does not start until both models report
 * their entity resources ready; Tick detects this once and then starts whichever mode was
 * requested. skillIndex, processIndex, aniName and cnt are shared by Tick, PlayAction and
 * PlayInnerAction.
 */
using System.Collections.Generic;
using UnityEngine;
using UEPlayerDef;
using BelraVex;
/// <summary>
/// 技能预览
/// </summary>
public class DlgSkillPreview : Dlg3DViewPort 
{
    /// <summary>
    /// Marker transforms whose position and forward direction place the avatar and the target.
    /// </summary>
    public Transform playerModel = null;
    public Transform targetModel = null;
    public Transform camPos = null;
    UEDemoPlayer avatar;
    UENPC target;
    /// <summary>
    /// skillIndex indexes playData; processIndex selects the action within that skill.
    /// </summary>
    int skillIndex = 0;//当前技能播放到第几个技能
    int processIndex = 0;//播放到某技能中的第几个动作

    /// <summary>
    /// Filled by GetBtnSkills and emptied by PlayActionName, so an empty list means custom-action
    /// mode or nothing to play.
    /// </summary>
    private List<UESkill> playData = new List<UESkill>();
    private string aniName = string.Empty;
    private string innerActionName = string.Empty;
    bool isResReady = false;

    /// <summary>
    /// Shared delay, used both before the skill list loops and between repeats of a custom action.
    /// It is reset whenever an action starts.
    /// </summary>
    UECounter cnt = new UECounter();//循环延迟时间

    /// <summary>
    /// The last skill request, kept so that a repeated identical call does not restart playback.
    /// </summary>
    int lastBranch = 0;
    int lastBtnIndex = 0;
    int lastRune = 0;


    public override void OnInit()
    {
        base.OnInit();
        // The counter is fed elapsed time in milliseconds (Time.deltaTime * 1000), so the period
        // is counted in milliseconds.
        cnt.period = 2000u;
        cnt.Reset(false);
        if (UEGlobal.GetDemoPlayerMan() != null)
        {
            // An existing demo player with this id is reused when its resources are complete.
            // Otherwise one is built from the login-role config for the host player's profession
            // and gender.
            avatar = UEGlobal.GetDemoPlayerMan().GetDemoPlayer(25);
            if (avatar == null || !avatar.IsResComplete())
            {
                if (null != playerModel)
                {
                    UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
                    UELoginRoleConf playerConfig = UEXmlConfigMan.GetInstance().GetConfig<UELoginRoleConf>(UEXmlConfigMan.ConfigType.LoginRole);
                    if (null != playerConfig && null != hostPlayer)
                    {
                        UELoginRoleConf.CreateRoleInfo roleInfo = playerConfig.GetCreateRoleInfo(hostPlayer.Profession, hostPlayer.Gender);
                        if (null != roleInfo)
                        {
                            DemoPlayerInfo playerInfo = new DemoPlayerInfo();
                            if (roleInfo != null)
                            {
                                playerInfo.pid = 25;
                                playerInfo.profession = roleInfo.prof;
                                playerInfo.gender = roleInfo.gender;
                                playerInfo.weaponId = roleInfo.weapon;
                                playerInfo.skinId = (ushort)roleInfo.skin;
                            }
                            // Creation is also gated by CanLoadUIModel. If it is refused, avatar
                            // keeps whatever GetDemoPlayer returned, and Tick does nothing while
                            // it is null.
                            if(UEGlobal.CanLoadUIModel(UEConfig.UIModelID.PLAYER_SKILL_PREVIEW))
                                avatar = UEGlobal.GetDemoPlayerMan().CreateDemoPlayer(playerInfo);
                        }
                    }
                }
            }
        }

        if(avatar!= null)
        {
            // Places the avatar at the player marker and faces it along the marker's forward
            // direction.
            avatar.SetPos(playerModel.position);
            avatar.SetDir(playerModel.forward);
        }
        
        if (targetModel != null)
        {
            // The target is created whenever its marker exists, but its model is loaded only if
            // CanLoadUIModel allows it.
            target = new UENPC(null);
            if (target != null)
            {
                if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.NPC_SKILL_TARGET))
                    target.LoadNPCModel("Model&NPC&monster&XunLianJiaRen&XunLianJiaRen.mod", BelraVex.LOADPRIORITY.HIGH, false);
                target.SetPos(targetModel.position);
                target.SetDir(targetModel.forward);
            }
        }
        // Cleared so that Tick waits for both models' resources again after every init.
        isResReady = false;
    }

    /// <summary>
    /// Runs once both models are ready. It shows the avatar and hides the target's entity, stops
    /// any action on the skill layer and returns the avatar to its fight stance.
    /// </summary>
    void AfterResReady()
    {
        if(avatar != null && avatar.PlayerEntity != null && target != null)
        {
            avatar.Visible = true;
            BelraVex.UEActorEntity entity = target.GetActiveEntity(false);
            if (null != entity)
                entity.Visible = false;

            if (avatar.PlayerEntity != null)
                avatar.PlayerEntity.StopChannelAction(BelraVex.UEACTIONLAYER.SKILL_LAYER);
            avatar.PlayAction(PLAYER_ACTION.ACT_FIGHT_STAND, false, false, 0, 1);
        }
    }

    protected override void Tick()
    {
        base.Tick();
        if (avatar == null || target == null)
        {
            return;
        }
        //等待资源加载完成
        if (!isResReady)
        {
            // Calls to PlayAction made before this point return early, so playback is started here
            // from the stored indices, or the custom action is started.
            if (avatar.IsResReady(BelraVex.UEMODEL_TYPE.ENTITY) && target.IsResReady(BelraVex.UEMODEL_TYPE.ENTITY))
            {
                AfterResReady();
                isResReady = true;
                PlayAction(skillIndex, processIndex);
                PlayInnerAction();
            }
            return;
        }
        
        // An empty skill list means custom-action mode, which is driven entirely by
        // PlayInnerAction.
        if (playData.Count <= 0)
        {
            PlayInnerAction();
            return;
        }
        if (avatar.PlayerEntity != null)
        {
            // The indices advance only after the animation started last (aniName) has stopped
            // playing.
            if (!avatar.PlayerEntity.IsActionPlaying(aniName))
            {
                if (processIndex >= playData[skillIndex].GetEssence().process_num)
                {
                    // After the last process of the last skill, the counter fills up tick by tick,
                    // and then playback wraps back to skill 0, process 0.
                    if (skillIndex + 1 >= playData.Count)
                    {
                        if (!cnt.IsFull())
                        {
                            cnt.IncCounter((uint)(Time.deltaTime * 1000));
                        }
                        else
                        {
                            skillIndex = 0;
                            processIndex = 0;
                            cnt.Reset(false);
                        }
                    }
                    else
                    {
                        skillIndex++;
                        processIndex = 0;
                    }
                }
                else
                {
                    processIndex++;
                }
                // Guards the playData index before the next action is started.
                if (skillIndex >= 0 && skillIndex < playData.Count)
                {
                    PlayAction(skillIndex, processIndex);
                }
            }
        }
    }
    //播放自定义动作
    void PlayInnerAction()
    {
        // Does nothing when no custom action is set. While the action is not playing, the counter
        // fills; once full, the action is started again and the counter is reset, so repeats are
        // spaced by the cnt period.
        if (string.IsNullOrEmpty(innerActionName))
        {
            return;
        }
        if (avatar != null)
        {
            if (avatar.PlayerEntity != null)
            {
                if (!avatar.PlayerEntity.IsActionPlaying(innerActionName))
                {
                    if (!cnt.IsFull())
                    {
                        cnt.IncCounter((uint)(Time.deltaTime * 1000));
                    }
                    else
                    {
                        SkillATTParam skillParam = new SkillATTParam(target.GetActiveEntity(false), target.GetPos());
                        avatar.PlayPreviewSkillAction(innerActionName, true, 0, skillParam);
                        cnt.Reset(false);
                    }
                }
            }
        }
    }

    void PlayAction(int skillIndex, int processIndex)
    {
        // Returns silently until the resources are ready; Tick calls this again once they are.
        if (!isResReady)
        {
            return;
        }

        if (playData.Count <= 0)
        {
            return;
        }

        UESkill skill = playData[skillIndex];
        SkillExpTypes.SKILL_PROCESS processExp = skill.GetProcessByIndex(processIndex);
        if (skill == null || processExp == null)
        {
            return;
        }

        // aniName is recorded so that Tick can poll whether the action is still playing. An empty
        // action name leaves aniName and the counter unchanged.
        string actionName = skill.GetActName(processIndex);
        if (!string.IsNullOrEmpty(actionName))
        {
            if (avatar != null)
            {
                aniName = actionName;
                SkillATTParam skillParam = new SkillATTParam(target.GetActiveEntity(false), target.GetPos());
                avatar.PlayPreviewSkillAction(aniName, true, 0, skillParam);//循环播放
                cnt.Reset(false);
            }
        }
    }

    //播放技能
    public void PlaySkillPreview(int branch, int btnIndex, int rune)
    {
        // The same triple with a loaded list is ignored so that playback is not restarted. An
        // empty list, as after PlayActionName or a failed lookup, always reloads.
        if (playData.Count > 0 && lastBranch == branch && lastBtnIndex == btnIndex && lastRune == rune)
        {
            return;
        }
        // Clearing the custom action makes PlayInnerAction a no-op, which switches the preview
        // back to skill mode.
        innerActionName = string.Empty;
        lastBranch = branch;
        lastBtnIndex = btnIndex;
        lastRune = rune;
        GetBtnSkills(UEGlobal.GetHostPlayer().Profession, lastBranch, lastBtnIndex, lastRune);
        skillIndex = 0;
        processIndex = 0;
        // If the resources are not ready yet, this call returns and Tick later starts playback
        // from 0, 0.
        PlayAction(skillIndex, processIndex);
    }

    //播放自定义动作
    public void PlayActionName(string actionName)
    {
        if (actionName == null)
        {
            return;
        }
        if (innerActionName.Equals(actionName))
        {
            return;
        }
        // The stored request is reset and playData is cleared, so Tick treats the preview as
        // custom-action mode and any later PlaySkillPreview reloads its list.
        lastBranch = 0;
        lastBtnIndex = 0;
        lastRune = 0;
        playData.Clear();
        innerActionName = actionName;
        PlayInnerAction();
    }

    //获取按钮对应的技能
    private void GetBtnSkills(int profession, int branch, int btnIndex, int rune)
    {
        // The lookup runs through config, then profession and branch, then button, then rune. A
        // missing level at any step leaves playData empty, and skill ids for which CreateSkill
        // returns null are skipped.
        playData.Clear();
        UESkillShortcutConfig skillConfig = UEGlobal.GetXmlConfigMan().GetConfig<UESkillShortcutConfig>(UEXmlConfigMan.ConfigType.SkillShortcut);
        if (skillConfig == null)
        {
            return;
        }
        SkillShortcutSet skillSet = skillConfig.GetSkillShortcutByProfessionAndBranch(profession, branch);
        if (skillSet == null)
        {
            return;
        }
        SkillMacro skillMacro = null;
        if (skillSet.skillMacroDic.TryGetValue(btnIndex, out skillMacro))
        {
            RuneSkill runeSkill = null;
            if (skillMacro.runeSkillDic.TryGetValue(rune, out runeSkill))
            {
                for (int index = 0; index < runeSkill.skillCellList.Count; index++)
                {
                    UESkill skill = UESkill.CreateSkill(runeSkill.skillCellList[index].skillId);
                    if (skill != null)
                    {  
                        playData.Add(skill);
                    }
                }
            }
            else//这是没有铭文的技能
            {
                return;
            }
        }
        else
        {
            return;
        }
    }

    public override void Close()
    {
        base.Close();
        // On close, the shared viewport camera is reset, any skill action on the avatar is stopped
        // and the target is released.
        DlgRoot.Instance.Reset3DViewCam();
        if (avatar != null)
        {
            if (avatar.PlayerEntity != null)
            {
                avatar.PlayerEntity.StopChannelAction(BelraVex.UEACTIONLAYER.SKILL_LAYER);
            }
        }

        if (target != null)
        {
            target.Release();
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // The shared viewport camera is moved to the local position and rotation of camPos, then
        // enabled.
        InitViewPort();
        if (avatar != null)
        {
            avatar.Visible = true;
        }
        DlgRoot.Instance.Camera3DViewport.transform.localPosition = camPos.localPosition;
        DlgRoot.Instance.Camera3DViewport.transform.localRotation = camPos.localRotation;
        DlgRoot.Instance.Camera3DViewport.gameObject.SetActive(true);
    }

    public override void OnHide()
    {
        // Hides both models and turns the shared viewport camera off, undoing OnShow.
        base.OnHide();
        if (avatar != null)
        {
            avatar.Visible = false;
        }
        if (target != null)
        {
            target.Visible = false;
        }
        DlgRoot.Instance.Reset3DViewCam();
        DlgRoot.Instance.Camera3DViewport.gameObject.SetActive(false);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        playData = null;
    }
}
