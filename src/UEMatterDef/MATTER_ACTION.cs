/*
 * Declares MATTER_ACTION, an enum in UEMatterDef with no members.
 */
namespace UEMatterDef
{
    public enum MATTER_ACTION
    {
    }
}
