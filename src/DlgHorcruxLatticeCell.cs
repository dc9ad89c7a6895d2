/*
 * Three UI cells for the horcrux lattice screen. The first two are rows. One is a basic-attribute
 * row that shows a property name and its value at a given level. The other is a link-attribute row
 * that colours and greys one link bonus by its link count. The third is a grid cell that shows
 * whether one horcrux is locked, unlocked or active, and polls for a red point. Each cell fetches
 * its managers through UEGlobal when it runs. The grid cell needs Init before Tick does anything,
 * because Init stores the data and creates the counter that gates polling, and RefreshHorState
 * caches the lattice manager that Tick queries.
 */
using UnityEngine;

internal class DlgHorcruxLatticeBasicAttrCell : DlgTabCell
{
    public UILabel attr_desc;
    public UILabel value;

    public void set_info(int propID, int proplevel, LATTICE_HORCRUX_CONFIG LatticeHorcConf)
    {
        UEHostHorcruxLattice man = UEGlobal.GetHostHorcruxLatticeMan();
        // Both labels are written only when both widgets are bound and the lattice manager exists;
        // otherwise the row keeps its previous text.
        if (attr_desc != null && value != null && man != null)
        {
            attr_desc.text = man.GetPropNameFromAddOnPackage((int)propID);
            value.text = man.GetSkillValueFromAddOnConf(LatticeHorcConf, propID, proplevel);
        }
    }
}

public class DlgHorcruxLatticeCell : DlgGridCell
{
    public GameObject ActiveNode;
    public GameObject UnlockNode;
    public UILabel UnlockNameLabel;
    public UILabel UnlockLVLabel;

    public GameObject LockNode;
    public UILabel LockNameLabel;

    UIDataHorcrux mDataHorcrux;
    private UECounter mCounter;
    UnlockHorInfo mUnlockInfo;
    UEHostHorcrux mHorMan;
    UEHostHorcruxLattice mHorLatticeMan;
	
    /// <summary>
    /// A null config returns before the counter is created, so mCounter stays null and Tick never
    /// polls for this cell.
    /// </summary>
    public void Init(UIDataHorcrux horConfig)
    {
        mDataHorcrux = horConfig;

        if (mDataHorcrux == null)
        {
            return;
        }

        if (UnlockNameLabel != null)
        {
            UnlockNameLabel.text = horConfig.name;
        }

        if (LockNameLabel != null)
        {
            LockNameLabel.text = horConfig.name;
        }

        // This sets node visibility from the current unlock state and caches the managers; the
        // polling counter is created only afterwards.
        RefreshHorState();
        mCounter = new UECounter();
        mCounter.period = 500;
    }

    /// <summary>
    /// With no unlock info, only LockNode shows. Otherwise LockNode hides, UnlockNode shows, and
    /// ActiveNode shows only when this horcrux is the active one. A missing manager or config
    /// returns early and leaves every node as it was.
    /// </summary>
    public void RefreshHorState()
    {
        if (mDataHorcrux == null)
        {
            return;
        }

        mHorMan = UEGlobal.GetHostHorcruxMan();
        if (mHorMan == null)
        {
            return;
        }
        // Tick uses the lattice manager cached here for red points, so polling stays idle until a
        // refresh gets this far.
        mHorLatticeMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (mHorLatticeMan == null)
        {
            return;
        }

        HORCRUX_CONFIG conf = UEHostHorcrux.GetHorcruxConfig(mDataHorcrux.tid);
        if (conf == null)
		{
            return;
		}

        mUnlockInfo = mHorMan.GetUnlockHorInfoById(mDataHorcrux.tid);
        if (mUnlockInfo == null)
        {
            if (ActiveNode != null)
            {
                ActiveNode.SetActive(false);
            }
            if (UnlockNode != null)
            {
                UnlockNode.SetActive(false);
            }
            if (LockNode != null)
            {
                LockNode.SetActive(true);
            }
        }
        else
        {
            if (LockNode != null)
            {
                LockNode.SetActive(false);
            }
            if (ActiveNode != null)
            {
                ActiveNode.SetActive(mHorMan.GetActiveHorcruxId() == mDataHorcrux.tid);
            }
            if (UnlockNode != null)
            {
                UnlockNode.SetActive(true);
            }
            if (UnlockLVLabel != null)
            {
                // At max stage the level label shows the full-level string instead of the stage
                // number formatted into MOUNT_LEVEL.
                if (mUnlockInfo.GetStageType() == UEHostHorcrux.HorcruxStageType.Max)
                {
                    UnlockLVLabel.text = UEGlobal.GetString("MOUNT_LEVELFULL");
                }
                else
                {
                    UnlockLVLabel.text = string.Format(UEGlobal.GetString("MOUNT_LEVEL"), mUnlockInfo.HorcruxStage);
                }
            }
        }
    }
	
    /// <summary>
    /// Returns 0 when Init has not stored a config; Tick casts the result to int for the lattice
    /// queries.
    /// </summary>
    public uint GetHorId()
    {
        if (mDataHorcrux != null)
        {
            return mDataHorcrux.tid;
        }
        return 0;
    }

    override protected void Tick()
    {
        base.Tick();

        // Frame time becomes whole milliseconds for the counter; for example, 0.0167 s truncates
        // to 16.
        uint dt = (uint)(UnityEngine.Time.deltaTime * 1000);
        if (mCounter != null && mCounter.IncCounter(dt))
        {
            mCounter.Reset(false);
            if (mHorLatticeMan != null)
            {
                bool haveRedPoint = false;
                // This checks node indices 0 to 7. Any index that can be unlocked or upgraded
                // turns the red point on. The call below always runs, so the point is cleared when
                // no index qualifies.
                for(int i = 0; i < 8; ++i)
                {
                    if (mHorLatticeMan.CanUnlockNode((int)GetHorId(),(int) i) ||
                        mHorLatticeMan.CanUpgradeNode((int)GetHorId(), (int)i))
                    {
                        haveRedPoint = true;
                    } 
                }
                ShowRedPoint(haveRedPoint, DlgButton.RedPointType.Red);
            }
        }
    }

    

}

internal class DlgHorcruxLatticeLinkAttrCell : DlgTabCell
{
    public UISprite color_sprite;
    public UILabel link_num;
    public UILabel skill_desc;

    /// <summary>
    /// index picks both the colour config entry and the EdgeColor value, so the two orders must
    /// match. A linkNum of zero or less still shows the text but greys both labels.
    /// </summary>
    public void set_info(int index, int linkNum, LATTICE_HORCRUX_CONFIG latticeHorcConf)
    {
        LATTICE_COLOR_CONFIG config = UEDataUtil.GetLatticeColorConfig();
        UEHostHorcruxLattice man = UEGlobal.GetHostHorcruxLatticeMan();
        if (config == null || man == null)
        {
            return;
        }
        
        LATTICE_COLOR_CONFIG.color_conf colorCon = config.color_info[index];
        string propDesc = man.GetPropNameFromAddOnPackage(colorCon.addon_package_id);
        string propValue = man.GetLinkValFromAddOnConf(latticeHorcConf, colorCon.addon_package_id, linkNum);

        skill_desc.text = string.Format(UEGlobal.GetString("HORCRUX_LATTICE_PROP_DESC"),propDesc,propValue);
        link_num.text = linkNum.ToString();
        color_sprite.color = man.GetColorByEnum((UEHostHorcruxLattice.EdgeColor)index);
        link_num.SetGray(linkNum <= 0);
        skill_desc.SetGray(linkNum <= 0);
    }
}
