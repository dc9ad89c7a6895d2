/// <summary>
/// The help hints: an event (a level reached, a task taken, an item got...) looks up its help in
/// the help event config, and the help found becomes the one on show. It also keeps the new skill
/// to guide the host to.
/// </summary>
public class UEHelpHintMan
{
    private HelpInfo mCurHelpInfo;
    private int mGuideSkill;

    public UEHelpHintMan()
    {
        CanGuideSkill = true;
    }

    public bool CanGuideSkill { get; set; }
    public int CurHelpID { get; private set; }

    public HelpInfo GetCurHelpInfo()
    {
        return mCurHelpInfo;
    }

    public void SetGuideSkill(int skillId)
    {
        mGuideSkill = skillId;
        if (skillId > 0)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgGuidNewSkillCtrl>();
        }
    }

    public int GetGuideSkill()
    {
        return mGuideSkill;
    }

    /// <summary>
    /// Shows the help the event calls for, if the config names one.
    /// </summary>
    public void OnHelpEvent(int evtType, int evtParam, int extraParam = -1, string strParam = null)
    {
        UEXmlConfigMan confMan = UEGlobal.GetXmlConfigMan();
        if (confMan == null)
            return;
        UEHelpEventConf eventConf = confMan.GetConfig<UEHelpEventConf>(UEXmlConfigMan.ConfigType.HelpEvent);
        UEHelpInfoConf infoConf = confMan.GetConfig<UEHelpInfoConf>(UEXmlConfigMan.ConfigType.HelpInfo);
        if (eventConf == null || infoConf == null)
            return;
        int helpId = eventConf.GetEventHelpID(evtType, evtParam, extraParam, strParam);
        if (helpId <= 0)
            return;
        HelpInfo info = infoConf.GetHelpInfo(helpId);
        if (info != null)
        {
            mCurHelpInfo = info;
            CurHelpID = helpId;
        }
    }

    public void OnHelpEvent(UEHelpMan.HelpShowType type, int param)
    {
        OnHelpEvent((int)type, param);
    }

    public void OnHelpEvent(DlgHelp.EventID id, int param)
    {
        OnHelpEvent((int)id, param);
    }
}
