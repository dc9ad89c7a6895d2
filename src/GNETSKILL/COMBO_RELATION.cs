/*
 * Skill combo relation values; only COMBOREL_NOTCARE, valued 0, is named.
 */
namespace GNETSKILL
{
    public enum COMBO_RELATION
    {
        COMBOREL_NOTCARE = 0,
    }
}
