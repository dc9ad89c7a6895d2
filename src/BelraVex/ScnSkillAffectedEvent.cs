namespace BelraVex
{
    /// <summary>
    /// Handler of a skill hit on scene objects such as grass.
    /// </summary>
    public delegate void ScnSkillAffectedEvent(UEScnSkillAffectedObjParam param);
}
