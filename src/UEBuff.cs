/// <summary>
/// A buff's template and texts by its id: the skill data's buff, its description and the text of
/// what it does when it takes effect (both text ids of the data).
/// </summary>
public static class UEBuff
{
    public static SkillExpTypes.SKILL_BUFF GetBuffById(int id)
    {
        SkillsMan man = UEGlobal.GetSkillMan();
        return man == null || id <= 0 ? null : man.GetBuff((uint)id);
    }

    public static string GetBuffDesById(int id)
    {
        SkillExpTypes.SKILL_BUFF buff = GetBuffById(id);
        DataMan dataMan = UEGlobal.GetDataMan();
        if (buff == null || dataMan == null || buff.buffdes <= 0)
            return string.Empty;
        return dataMan.GetTextByID((uint)buff.buffdes);
    }

    public static string GetBuffTakeEffectDesById(int id)
    {
        SkillExpTypes.SKILL_BUFF buff = GetBuffById(id);
        DataMan dataMan = UEGlobal.GetDataMan();
        if (buff == null || dataMan == null || buff.takeEffectDes == 0)
            return string.Empty;
        return dataMan.GetTextByID(buff.takeEffectDes);
    }
}
