/*
 * Runs chains of UI operations defined in the LinkOperate XML config. Each link id names an XML
 * node, and each child element of that node describes one operation: opening a panel, adding a UI
 * effect, or navigating. LinkOperate first passes the level and task checks in CheckOperate, then
 * drops any running operations and builds and begins one per child. Tick, driven by the owner,
 * advances unfinished operations and swaps finished ones for their follow-up operations.
 */
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

public class UELinkOperateMan
{
    /// <summary>
    /// Each value is passed as the config id for the link.
    /// </summary>
    public enum LinkID
    {
        Decompose = 9,  //装备分解
        Charge = 104,   //充值
        HomeWelfare = 191,  //主界面福利优惠
    }
	
    private enum OPERATE_TYPE
    {
        OPEN_DLG = 1,   //打开面板
        ADD_UIEFFECT,   //界面特效
        NAVIGATE,       //寻路
    }

    /// <summary>
    /// Operations now running; each successful LinkOperate replaces the whole set.
    /// </summary>
    private List<OperateBase> mCurOperateList = new List<OperateBase>();

    public UELinkOperateMan()
    {

    }

    public bool LinkOperate(LinkID id)
    {
        return LinkOperate((int)id, string.Empty);
    }

    /// <summary>
    /// Returns false silently when the id has no config. A failed level check shows the required
    /// level, and a missing host player also fails that check. A task requirement of 0 means none,
    /// and the task check is skipped when there is no host task manager.
    /// </summary>
    public bool CheckOperate(int id)
    {
        UELinkOperateConfig config = UEGlobal.GetXmlConfigMan().GetConfig<UELinkOperateConfig>(UEXmlConfigMan.ConfigType.LinkOperate);
        System.Xml.XmlElement linkNode = config.GetLinkInfoById(id);
        if (linkNode == null)
        {
            return false;
        }

        int lvLimit = UEXmlTools.GetInt(linkNode, "NeedLV", true);
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.Level < lvLimit)
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("OPERATE_NEED_LV"), lvLimit), DlgTipMan.MessageType.ERROR, false);
            return false;
        }

        int taskLimit = UEXmlTools.GetInt(linkNode, "NeedTask", true);
        if (taskLimit != 0 && UEGlobal.GetHostTaskMan() != null)
        {
            if (!UEGlobal.GetHostTaskMan().IsTaskComplete((uint)taskLimit, 1))
            {
                UETaskDef.UETask taskTemp = UEGlobal.GetTaskMan().GetTaskTempByID((uint)taskLimit);
                // Without a task template the check still fails, just with no notice.
                if (taskTemp != null)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("OPERATE_NEED_TASK"), UEGlobal.GetTaskMan().GetTaskNameStringByID(taskTemp.taskName, taskTemp.taskId)), DlgTipMan.MessageType.ERROR, false);
                }
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns true after a passed check, even if no child produced an operation.
    /// </summary>
    public bool LinkOperate(int id, string replaceParam = "")
    {
        if (!CheckOperate(id))
        {
            return false;
        }

        // Cleared only after the check passes, so a refused link leaves the current operations
        // running.
        mCurOperateList.Clear();

        UELinkOperateConfig config = UEGlobal.GetXmlConfigMan().GetConfig<UELinkOperateConfig>(UEXmlConfigMan.ConfigType.LinkOperate);
        System.Xml.XmlElement linkNode = config.GetLinkInfoById(id);
        if (linkNode == null)
        {
            return false;
        }

        OperateBase operate = null;
        foreach (System.Xml.XmlElement operateNode in linkNode)
        {
            operate = CreateOperate(operateNode, replaceParam);
            if (operate != null)
            {
                mCurOperateList.Add(operate);
                // Each operation begins as soon as it is added, in document order.
                operate.Begin();
            }
        }
        return true;
    }

    public void Tick(float deltime)
    {
        for (int i = 0; i < mCurOperateList.Count; ++i)
        {
            // An operation that finishes during one Tick is handed to OperateComplete on a later
            // Tick.
            if (mCurOperateList[i].isFinish)
            {
                OperateComplete(mCurOperateList[i]);
            }
            else
            {
                mCurOperateList[i].Tick(deltime);
            }
        }
    }

    //执行完一条操作
    private void OperateComplete(OperateBase operate)
    {
        // Follow-up operations go to the end of the list and begin immediately.
        mCurOperateList.Remove(operate);
        for (int i = 0; i < operate.nextOperateList.Count; ++i)
        {
            mCurOperateList.Add(operate.nextOperateList[i]);
            operate.nextOperateList[i].Begin();
        }
    }

    //创建操作器
    public static OperateBase CreateOperate(System.Xml.XmlElement element, string replaceParam)
    {
        OperateBase operate = null;

        int type = UEXmlTools.GetInt(element, "type", true);
        // Members count up from OPEN_DLG = 1, so type 2 is ADD_UIEFFECT and type 3 is NAVIGATE.
        // Any other value yields null, which LinkOperate skips.
        switch ((OPERATE_TYPE)type)
        {
            case OPERATE_TYPE.OPEN_DLG:
                {
                    operate = new OperateDlgPanel();
                }
                break;
            case OPERATE_TYPE.ADD_UIEFFECT:
                {
                    operate = new OperateAddEffect();
                }
                break;
            case OPERATE_TYPE.NAVIGATE:
                {
                    operate = new OperateNavigation();
                }
                break;
        }
        if (operate != null)
        {
            // Every operation is initialised with its element and the caller's replaceParam before
            // it is returned.
            operate.Init(element, replaceParam);
        }
        return operate;
    }
}
