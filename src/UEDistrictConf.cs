using System.Collections.Generic;

/// <summary>
/// What differs between the districts the client is built for. District is set before the game
/// starts; the default build is the mainland one, which uses no channel SDK.
/// </summary>
public static class UEDistrictConf
{
    public enum DISTRICT
    {
        MAINLAND = 0,
        TAIWAN,
        SOUTHEAST,
        JAPAN,
        RUSSIA,
    }

    public static DISTRICT District = DISTRICT.MAINLAND;
    // Application id sent in CommonResponse when a channel SDK logs in.
    public static string LoginApplicationID = string.Empty;

    public static bool CanBindThirdPartyAccount()
    {
        return District == DISTRICT.SOUTHEAST;
    }

    public static bool CanShowLoginButton()
    {
        return District != DISTRICT.SOUTHEAST;
    }

    public static string GetLoginApplicationID()
    {
        return LoginApplicationID;
    }

    public static int GetMaxNameLen()
    {
        return District == DISTRICT.RUSSIA || District == DISTRICT.SOUTHEAST ? 12 : 7;
    }

    public static List<LANGUAGE> GetSupportLanguageList()
    {
        List<LANGUAGE> list = new List<LANGUAGE>();
        switch (District)
        {
            case DISTRICT.TAIWAN: list.Add(LANGUAGE.zhtw); break;
            case DISTRICT.SOUTHEAST: list.Add(LANGUAGE.th); list.Add(LANGUAGE.id); list.Add(LANGUAGE.en); break;
            case DISTRICT.RUSSIA: list.Add(LANGUAGE.ru); break;
            default: list.Add(LANGUAGE.zhcn); break;
        }
        return list;
    }

    public static bool IsEnableLocalNotify()
    {
        return District != DISTRICT.RUSSIA;
    }

    // Level-up milestones reported to the SDK: every tenth level.
    public static bool IsIntegerGrade(int level)
    {
        return level > 0 && level % 10 == 0;
    }

    public static bool IsJapanBreakPoint()
    {
        return District == DISTRICT.JAPAN;
    }

    public static bool IsOpenYunvaVoice()
    {
        return District == DISTRICT.MAINLAND || District == DISTRICT.TAIWAN;
    }

    public static bool IsRussiaSelectRole()
    {
        return District == DISTRICT.RUSSIA;
    }

    public static bool IsSouthEastMobileControl()
    {
        return District == DISTRICT.SOUTHEAST;
    }

    public static bool StopUpdateAudio()
    {
        return true;
    }
}
