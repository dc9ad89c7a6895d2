/*
 * Builds red and white debug text panels for the current screen, camera, host player, current
 * target, resource loading, entity actions, animations and host buffs, and draws them with
 * GUI.Label. It shares the static layout cursor in UEProfiler with the other panels. Each label is
 * placed at the cursor, and the cursor then moves down by one line more than the label's height,
 * which leaves a blank gap. OnGUI fills the first column, then moves the cursor one column width
 * right and resets it to the top for the action and buff column. The protected helpers turn
 * entity, scene and memory state into strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Profiling;

using BelraVex;

public class UEInfoProfiler : UEProfilerBase
{
    /// <summary>
    /// Fixed label height, in lines, for the action and animation panels, whatever the number of
    /// layers or animations listed.
    /// </summary>
    const int msgCount = 10;
    /// <summary>
    /// Draws every panel for one GUI pass, starting at whatever cursor position earlier panels
    /// left. When a world, host, target or ResMgr is missing, its block is skipped and adds no
    /// height.
    /// </summary>
    override public void OnGUI()
    {
        int nLines = 0;
        // A new style is built on every call and reused for all labels; only the colour changes
        // before the buff panel.
        GUIStyle guiStyle = new GUIStyle();
        guiStyle.fontSize       = UEProfiler.GetFontSize();
		guiStyle.alignment      = TextAnchor.UpperLeft;
        guiStyle.normal.textColor = Color.red;

        string strMsg = "ScreenInfo:\n";
        strMsg += "height: " + Screen.height + "\n";
        strMsg += "width: " + Screen.width+ "\n";
        strMsg += "dpi: " +  Screen.dpi + "\n";
        strMsg += "scale: " + UEMainFrame.Get().ScreenScale + "\n";
        // GetCurWorld() is null-checked here, as in the camera block below.
        UEWorld curWorld = UEGlobal.GetCurWorld();
        strMsg += "GetCurWorldInstanceID: " + (curWorld != null ? curWorld.InstanceID.ToString() : "null") + "\n";
        // The label height counts the header and five value lines.
        nLines = 6;

        GUI.Label (new Rect( UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight()*nLines ), strMsg, guiStyle);
        // Leaves one empty line under the label: with the 20 px line height and 6 lines, the
        // cursor moves down 140 px.
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (nLines + 1);

        Camera camera = BelraVexRoot.UECamera.Camera;
        // Every object this block dereferences is checked first: the camera for its position, the
        // world for GetGroundHeight and the game for GetServLocalTime.
        if (camera != null && UEGlobal.GetCurWorld() != null && UEGlobal.GetGame() != null)
        {
            Vector3 pos = camera.transform.position;
            float groundHeight = UEGlobal.GetCurWorld().GetGroundHeight(pos);
            strMsg = "CameraInfo:\n";
            // "f4" prints each coordinate with four decimals.
            strMsg += "campos: (" + pos.ToString("f4") + ")\n";
            strMsg += "groundheight: " + groundHeight.ToString("f4") + "\n";
            strMsg += "Server Time:" + UEGlobal.GetGame().GetServLocalTime().ToString() + "\n";
            nLines = 4;

            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * nLines), strMsg, guiStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (nLines + 1);
        }

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            strMsg = "HostInfo:\n";
            strMsg += "speed: " + host.GetMoveSpeed() + "\n";
            strMsg += "prepare fighting: " + host.PrepareFighting + "\n";
            strMsg += "fighting: " + host.Fighting + "\n";
            // GetEntityActionInfo returns an empty string for a null or unloaded entity, so the
            // line then ends right after "action:".
            strMsg += "action:" + GetEntityActionInfo(host.PlayerEntity) + "\n";
            nLines = 5;
            string mountAction = GetEntityActionInfo(host.MountEntity);
            // The mount line and its extra label height are added only when the mount has an
            // active action to show.
            if (!String.IsNullOrEmpty(mountAction))
            {
                strMsg += "mountaction:" + mountAction + "\n";
                nLines++;
            }
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * nLines), strMsg, guiStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (nLines + 1);
        }

        // Kept for the second column, which shows the same target's action channels.
        UEObject target = UEGlobal.GetHostPlayerTarget();
        if (target != null)
        {
            strMsg = "CurTarget:\n";
            strMsg += "pos: " + target.GetPos() + "\n";
            strMsg += "server pos: " + target.GetServerPos() + "\n";
            // Straight-line gap between client and server positions; for example, (0,0,0) and
            // (3,4,0) give 5.
            strMsg += "offset: " + Vector3.Distance(target.GetPos(), target.GetServerPos()) + "\n";
            nLines = 6;
            // An ElsePlayer and an NPC each add their own action and speed lines. A target that is
            // neither shows only the position lines.
            UEElsePlayer elsePlayer = target as UEElsePlayer;
            if (elsePlayer != null)
            {
                strMsg += "action:" + GetEntityActionInfo(elsePlayer.PlayerEntity) + "\n";
                string mountAction = GetEntityActionInfo(elsePlayer.MountEntity);
                if (!String.IsNullOrEmpty(mountAction))
                {
                    strMsg += "mountaction:" + mountAction + "\n";
                    nLines++;
                }
                float speed = elsePlayer.MoveInfo.Speed;
                // The speed line has no trailing newline because it is the last line of this
                // label.
                strMsg += "speed:" + speed.ToString("f2");
            }
            UENPC npc = target as UENPC;
            if (npc != null)
            {

                strMsg += "action:" + GetEntityActionInfo(npc.GetActiveEntity(false)) + "\n";
                UENPCStateMove moveState = npc.FSM.GetCurStateAs_Move();
                // Speed reads as 0 whenever the NPC's state machine is not in its move state.
                float moveSpeed = moveState == null ? 0.0f : moveState.Speed;
                strMsg += "speed:" + moveSpeed.ToString("f2");
            }
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * nLines), strMsg, guiStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (nLines + 1);
        }

        if (BelraVexRoot.ResMgr != null)
        {
            strMsg = BelraVexRoot.ResMgr.GetDebugLoadLevelInfo();
            // The load-level text gets a single line of height.
            nLines = 1;
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * nLines), strMsg, guiStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (nLines + 1);
        }

        //action info
        UEProfiler.mCurDispPosX += UEProfiler.GetDispColumWidth();
        // Starts the second column: X moves right by one column width (300 px) and Y returns to
        // the top (10 px).
        UEProfiler.mCurDispPosY = UEProfiler.GetDispStartPosY();
        if (UEGlobal.GetHostPlayer() != null)
        {
            strMsg = "HostPlayer Action:\n";
            strMsg += GetActionInfo(UEGlobal.GetHostPlayer().PlayerEntity);
            strMsg += GetAnimInfo(UEGlobal.GetHostPlayer().PlayerEntity);
            // Label height is fixed at msgCount lines, so a longer list runs past the box.
            nLines = msgCount;
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * nLines), strMsg, guiStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (nLines + 1);
        }

        if (target != null)
        {
            // Stays null when the target is neither an ElsePlayer nor an NPC. GetActionInfo then
            // returns an empty string and GetAnimInfo returns only its header.
            UEActorEntity targetEntity = null;
            UEElsePlayer elsePlayer = target as UEElsePlayer;
            if (elsePlayer != null)
            {
                targetEntity = elsePlayer.PlayerEntity;
            }
            else
            {
                UENPC npc = target as UENPC;
                if (npc != null)
                {
                    targetEntity = npc.GetActiveEntity(false);
                }
            }

            strMsg = "Target Action:\n";
            strMsg += GetActionInfo(targetEntity);
            strMsg += GetAnimInfo(targetEntity);
            nLines = msgCount;
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * nLines), strMsg, guiStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (nLines + 1);
        }

        // The buff panel is drawn in white to set it apart from the red panels above.
        guiStyle.normal.textColor = Color.white;
        if (UEGlobal.GetHostPlayer() != null)
        {
            List<BuffInfo> lstBuffInfo = UEGlobal.GetHostPlayer().LstBuffInfo;
            if (lstBuffInfo != null)
            {
                // Six accumulators, one per buff type for shown and for hidden buffs.
                // CanBuffDisplay decides which one an entry joins.
                string strBuff = "buff:(show)";
                string strHideBuff = "buff:(hide)";
                string strDeBuff = "debuff:(show)";
                string strHideDeBuff = "debuff:(hide)";
                string strControlBuff = "controlbuff:(show)";
                string strHideControlBuff = "controlbuff:(hide)";
                for (int i = 0; i < lstBuffInfo.Count; i++)
                {
                    // Buff types other than these three cases match no case and are left out of
                    // the panel.
                    switch (lstBuffInfo[i].BuffType)
                    {
                        case BuffInfo.BUFF_TYPE.BUFF:
                            {
                                if (lstBuffInfo[i].CanBuffDisplay())
                                {
                                    // Ids are appended with a trailing comma, e.g.
                                    // "buff:(show)101,102,".
                                    strBuff += lstBuffInfo[i].id + ",";
                                }
                                else
                                {
                                    strHideBuff += lstBuffInfo[i].id + ",";
                                }
                            }
                            break;
                        case BuffInfo.BUFF_TYPE.DEBUFF:
                            {
                                if (lstBuffInfo[i].CanBuffDisplay())
                                {
                                    strDeBuff += lstBuffInfo[i].id + ",";
                                }
                                else
                                {
                                    strHideDeBuff += lstBuffInfo[i].id + ",";
                                }
                            }
                            break;
                        case BuffInfo.BUFF_TYPE.CONTROL:
                            {
                                if (lstBuffInfo[i].CanBuffDisplay())
                                {
                                    strControlBuff += lstBuffInfo[i].id + ",";
                                }
                                else
                                {
                                    strHideControlBuff += lstBuffInfo[i].id + ",";
                                }
                            }
                            break;
                    }
                }
                // Each type becomes one line, shown list then hidden list, giving three lines in
                // all.
                strMsg = strBuff + "   " + strHideBuff + "\n"
                    + strDeBuff + "   " + strHideDeBuff + "\n"
                    + strControlBuff + "   " + strHideControlBuff;
            }
        }
        // This last label is drawn without moving the cursor down afterwards.
        nLines = 3;
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * nLines), strMsg, guiStyle);
    }

    /// <summary>
    /// Returns the header followed by the world's scene data MD5, or the header alone when there is
    /// no current world.
    /// </summary>
    protected string GetScnDataMd5()
    {
        string strInfo = "scndatamd5: \n" ;
        UEWorld curWorld = UEGlobal.GetCurWorld();
        if (curWorld != null)
        {
            strInfo += curWorld.GetScnDataMd5();
        }
        return strInfo;
    }

    /// <summary>
    /// Formats the entity's current active channel action as "layerName-actName loop=True/False".
    /// The layer name is looked up in AnimationLayerType by the enum's ToString(), and is empty
    /// when that key is absent, giving "-actName loop=...".
    /// </summary>
    protected string GetEntityActionInfo(UEActorEntity entity)
    {
        string strInfo = String.Empty;
        // An empty result means a null entity, an unloaded entity, a missing action manager or no
        // active action.
        if (entity == null || !entity.IsLoaded())
        {
            return strInfo;
        }
        if (entity != null && entity.ActionMan != null)
        {
            UEEntityAction curAction = entity.ActionMan.GetCurActiveChannelAction();
            if (curAction!=null)
			{
                string strName = string.Empty;
                UEACTIONLAYER actionLayer = curAction.ActionLayer;
                if (UEActionDef.AnimationLayerType.ContainsKey(actionLayer.ToString()))
                {
                    strName = UEActionDef.AnimationLayerType[actionLayer.ToString()];
                }
                string actionName = curAction.ActName;
                strInfo += strName + "-" + actionName + " loop=" + curAction.IsLoop;
			}
        }
        return strInfo;
    }

    /// <summary>
    /// Lists, for each of the eight scene data types, a count line and then the entries as key and
    /// dataset pairs, three to a line.
    /// </summary>
    protected string GetSceneDataInfo()
    {
        if (BelraVexRoot.Scene == null)
        {
            return String.Empty;
        }

        string strInfo = "scndata: \n";
        // ScnDataType is walked as the integer values 0 through 7 cast to the enum.
        for (int scnType=0; scnType < 8; scnType++)
        {
            int nCount = 0;
            Dictionary<uint, UEScnData> dictScnData = BelraVexRoot.Scene.GetScnDataDict((ScnDataType)scnType);
            strInfo += ((ScnDataType)scnType).ToString() + " count: " + dictScnData.Keys.Count + "\n";
            foreach(KeyValuePair<uint, UEScnData> curData in dictScnData)
            {
                // Starts a new line before every fourth entry, so 7 entries print as lines of 3, 3
                // and 1.
                if (nCount >= 3)
                {
                    strInfo += "\n";
                    nCount = 0;
                }
                strInfo += " data: " + curData.Key + " dataset: " + curData.Value.DatSet + ",";
                nCount++;
            }
            strInfo += "\n";
        }
        return strInfo;
    }

    /// <summary>
    /// Reports heap sizes in whole megabytes. Integer division truncates, so 5,000,000 bytes
    /// becomes 4882 KB and then 4 M.
    /// </summary>
    protected string GetMemeryInfo()
    {
        string strInfo = "memery: \n";
        strInfo += "useHeapSize:" + Profiler.usedHeapSize / 1024 / 1024 + "M\n";
        strInfo += "GetmonoHeapSize:" + Profiler.GetMonoHeapSize() / 1024 / 1024 + "M\n";
        strInfo += "GetmonoUsedSize:" + Profiler.GetMonoUsedSize() / 1024 / 1024 + "M\n";
        // Passing false makes GC.GetTotalMemory report current usage without forcing a collection
        // first.
        strInfo += "GCTotalMemory:" + System.GC.GetTotalMemory(false) / 1024 / 1024 + "M\n"; 
        return strInfo;
    }

    /// <summary>
    /// Produces one line per action channel: the mapped layer name, the numeric layer value, the
    /// active action if any, and every queued action in queue order.
    /// </summary>
    protected string GetActionInfo(UEActorEntity entity)
    {
        string strInfo = String.Empty;
        if(entity == null || !entity.IsLoaded())
        {
            return strInfo;
        }
        if (entity != null && entity.ActionMan != null)
        {
            Dictionary<UEACTIONLAYER, UEActionChannel> dictActionChannel = entity.ActionMan.GetActionChannelMap();
            foreach (KeyValuePair<UEACTIONLAYER, UEActionChannel> kvp in dictActionChannel)
            {
                string strActLayer = string.Empty;
                // Layers missing from ActionLayerType keep an empty name but still show their
                // numeric value.
                if (UEActionDef.ActionLayerType.ContainsKey(kvp.Key.ToString()))
                {
                    strActLayer = UEActionDef.ActionLayerType[kvp.Key.ToString()];
                }
                strInfo += "layer: " + strActLayer + " " + (int)kvp.Key;
                UEEntityAction curAct = kvp.Value.ActiveAct;
                if (curAct != null)
                {
                    strInfo += "-cur action: " + curAct.ActName;
                }
                List<UEEntityAction> lstQueueAct = kvp.Value.QueuedActs;
                if(lstQueueAct != null && lstQueueAct.Count>0)
                {
                    for(int i=0;i < lstQueueAct.Count;i++)
                    {
                        UEEntityAction qAction = lstQueueAct[i];
                        strInfo += " queue action: " + qAction.ActName;
                    }
                }
                strInfo += "\n";
            }
        }
        return strInfo;
    }

    /// <summary>
    /// Always begins with the "AnimResInfo:" header, even when the entity is null or not loaded.
    /// </summary>
    protected string GetAnimInfo(UEActorEntity entity)
    {
        string strInfo = "AnimResInfo:\n";
        if (entity == null || !entity.IsLoaded())
        {
            return strInfo;
        }
        UEEntityAnimationComponent animComponent = entity.GetComponent<UEEntityAnimationComponent>();
        if (animComponent != null)
        {
            Dictionary<string, UEAnimationMotion> animMotionDict = animComponent.AnimMotion;
            // Writes one line per animation motion, giving its key, its state and whether its
            // Unity AnimationState is enabled.
            foreach (KeyValuePair<string, UEAnimationMotion> kvp in animMotionDict)
            {
                strInfo += "anim: " + kvp.Key;
                UEAnimationMotion anim = kvp.Value;
                // Shows false when the motion has no AnimationState instead of dereferencing null.
                bool bEnable = anim.GetAnimState()==null?false:anim.GetAnimState().enabled;
                strInfo += "-cur state: " + anim.GetState() + " animstate: "+ bEnable;
                strInfo += "\n";
            }
        }
        return strInfo;
    }
}
