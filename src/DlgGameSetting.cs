using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game settings: the quality levels of the system settings and the languages of the support
/// list, each kept on the device at once (a language takes effect at the next start); with the
/// debug settings on, a button to the debug console.
/// </summary>
public class DlgGameSetting : DlgPanel
{
    public DlgGridView _levelView;
    public DlgGridView _languageView;
    public DlgButton _consoleButton;

    private List<LANGUAGE> mLanguages = new List<LANGUAGE>();

    public override void OnInit()
    {
        base.OnInit();
        _consoleButton.Show(UEPlatform.Platform.UseDebugSet);
        _consoleButton.SetOnClickCallback(delegate () { UEGlobal.GetGameRun().PostMessage(100, 0); });

        UESystemSettingConfig conf = UEXmlConfigMan.GetInstance().GetConfig<UESystemSettingConfig>(UEXmlConfigMan.ConfigType.SystemSetting);
        int levels = 0;
        while (conf != null && conf.GetDetailSetting(levels) != null)
        {
            levels++;
        }
        _levelView.Init(levels, OnCreateLevel, OnSelectLevel);
        _levelView.UpdateView(UEGlobal.GetConfig().SysSet.GeneralLevel);

        // With no list of its own the build offers the languages of its district.
        UELanguage.Get().LoadSupportLanguageList(Application.streamingAssetsPath + "/language.txt");
        mLanguages = new List<LANGUAGE>();
        mLanguages.Add(LANGUAGE.def);
        mLanguages.AddRange(UELanguage.Get().GetSupportLanguages());
        _languageView.Init(mLanguages.Count, OnCreateLanguage, OnSelectLanguage);
        _languageView.UpdateView(mLanguages.IndexOf(UELanguage.Get().GetCurLanguage()));
    }

    private void OnCreateLevel(DlgGridCell cell, int index)
    {
        UILabel label = cell.GetCellComponent<UILabel>("Label");
        if (label != null)
        {
            label.text = UEGlobal.GetString("SETTING_LEVEL_" + index);
        }
    }

    private void OnSelectLevel(DlgGridCell cell, int index)
    {
        UEConfig config = UEGlobal.GetConfig();
        if (config.SysSet.GeneralLevel == index)
        {
            return;
        }
        config.SysSet.GeneralLevel = index;
        config.SaveGameConfigs();
    }

    private void OnCreateLanguage(DlgGridCell cell, int index)
    {
        UILabel label = cell.GetCellComponent<UILabel>("Label");
        if (label != null)
        {
            label.text = mLanguages[index] == LANGUAGE.def ? UEGlobal.GetString("SETTING_LANGUAGE_DEFAULT") : UELanguage.Get().GetLanguageName(mLanguages[index]);
        }
    }

    private void OnSelectLanguage(DlgGridCell cell, int index)
    {
        if (UELanguage.Get().GetCurLanguage() == mLanguages[index])
        {
            return;
        }
        UELanguage.Get().SetCurLanguage(mLanguages[index]);
        PlayerPrefs.Save();
        UEGlobal.ShowNotify(UEGlobal.GetString("SETTING_LANGUAGE_NEXT_START"), DlgTipMan.MessageType.SUCCES);
    }
}
