using UnityEngine;

/// <summary>
/// What a perform event carries: the skill, its stage and level, the target and the cast and move
/// positions, and how long the stage lasts.
/// </summary>
public class EventParamPerform
{
    public long idTarget;
    public Vector3 castPos;
    public Vector3 movePos;
    public int iSklLvl;
    public int nPerform;
    public int nPerfCycleCount;
    public int wChargeTime;
    public int wChargeMax;
    public uint dwDuration;
    public UESkill skill;

    public void SetParam(long idTarget, Vector3 castPos, int iSklLvl, int nPerform, int iPerfTime, int wChargeTime, int wChargeMax, int nPerfCycleCount, Vector3 movePos, UESkill skill)
    {
        this.idTarget = idTarget;
        this.castPos = castPos;
        this.iSklLvl = iSklLvl;
        this.nPerform = nPerform;
        this.dwDuration = iPerfTime > 0 ? (uint)iPerfTime : 0;
        this.wChargeTime = wChargeTime;
        this.wChargeMax = wChargeMax;
        this.nPerfCycleCount = nPerfCycleCount;
        this.movePos = movePos;
        this.skill = skill;
    }
}
