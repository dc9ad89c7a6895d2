/// <summary>
/// What the chosen quality level of the system settings shows: its effect and shadow levels and
/// the most players and NPCs shown.
/// </summary>
public class DlgGameSettingDetail : DlgPanel
{
    public UILabel _levelLabel;
    public UILabel _effectLabel;
    public UILabel _shadowLabel;
    public UILabel _playerNumLabel;
    public UILabel _npcNumLabel;

    public override void OnShow()
    {
        base.OnShow();
        int level = UEGlobal.GetConfig().SysSet.GeneralLevel;
        UESystemSettingConfig conf = UEXmlConfigMan.GetInstance().GetConfig<UESystemSettingConfig>(UEXmlConfigMan.ConfigType.SystemSetting);
        DetailSetting detail = conf == null ? null : conf.GetDetailSetting(level);
        if (detail == null)
        {
            return;
        }
        _levelLabel.text = UEGlobal.GetString("SETTING_LEVEL_" + level);
        _effectLabel.text = string.Format(UEGlobal.GetString("SETTING_DETAIL_EFFECT"), detail.EffectLevel);
        _shadowLabel.text = string.Format(UEGlobal.GetString("SETTING_DETAIL_SHADOW"), detail.ShadowLevel);
        _playerNumLabel.text = string.Format(UEGlobal.GetString("SETTING_DETAIL_PLAYERS"), detail.PlayerMaxShowNum);
        _npcNumLabel.text = string.Format(UEGlobal.GetString("SETTING_DETAIL_NPCS"), detail.NPCMaxShowNum);
    }
}
