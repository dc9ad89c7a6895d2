/*
 * Keeps a target frame in step with one NPC and a cast bar. SetTarget reads the NPC's name and HP
 * once per call. ShowSkillProgress stores the cast's direction, length and elapsed time, and Tick
 * then adds each frame's time and redraws the bar until the elapsed time reaches the length.
 * Hiding the frame, an interrupt and the end of the cast all go through HideSkillProgress, which
 * stops the ticking by clearing mSkillShown.
 */
using UnityEngine;

/// <summary>
/// The frame of the selected target: its name, its HP bar and the bar of the skill it casts, which
/// fills (forward) or empties over the skill's time. ChangeTarget tells the update that the target
/// is another than at the last update.
/// </summary>
public class DlgTarget : DlgChild
{
    public UILabel _nameLabel;
    public DlgMulHpBar _hpBar;
    public UISlider _breakValue;
    public UISlider _skillBar;
    public UILabel _skillNameLabel;

    public bool ChangeTarget = false;

    private long mTargetID = 0;
    private bool mSkillForward = true;
    private float mSkillTotalTime = 0f;
    private float mSkillCurTime = 0f;
    private bool mSkillShown = false;

    public void SetTarget(long iTargetID)
    {
        UpdateTargetNpc(iTargetID);
    }

    protected virtual void UpdateTargetNpc(long iTargetID)
    {
        // The flag is set before the NPC lookup, so a change is flagged even when the id finds no
        // NPC; in that case the name and HP labels are left as they were.
        ChangeTarget = iTargetID != mTargetID;
        mTargetID = iTargetID;

        UENPC npc = UEGlobal.GetObject(iTargetID) as UENPC;
        if (npc == null)
        {
            return;
        }

        if (_nameLabel != null)
        {
            _nameLabel.text = npc.GetShowName();
        }

        if (_hpBar != null)
        {
            _hpBar.SetHp(npc.CurHP, npc.MaxHP);
        }
    }

    public virtual void ShowSkillProgress(bool forward, float totalTime, float currentTime, string skillName)
    {
        mSkillForward = forward;
        mSkillTotalTime = totalTime;
        mSkillCurTime = currentTime;
        mSkillShown = true;

        if (_skillBar != null)
        {
            _skillBar.gameObject.SetActive(true);
        }
        if (_skillNameLabel != null)
        {
            _skillNameLabel.text = skillName;
        }
        UpdateSkillBar();
    }

    public virtual void HideSkillProgress()
    {
        mSkillShown = false;
        if (_skillBar != null)
        {
            _skillBar.gameObject.SetActive(false);
        }
    }

    public virtual void InterruptSkill()
    {
        HideSkillProgress();
    }

    public override void OnHide()
    {
        base.OnHide();
        HideSkillProgress();
    }

    protected override void Tick()
    {
        base.Tick();

        if (mSkillShown)
        {
            // Elapsed time grows by real frame time, so the last tick may pass the total;
            // UpdateSkillBar clamps it before the bar is hidden below.
            mSkillCurTime += Time.deltaTime;
            UpdateSkillBar();
            if (mSkillCurTime >= mSkillTotalTime)
            {
                HideSkillProgress();
            }
        }
    }

    private void UpdateSkillBar()
    {
        if (_skillBar == null)
        {
            return;
        }

        // A zero or negative total counts as finished. For example, a total of 2 s with 0.5 s
        // elapsed gives 0.25, shown as 0.25 forward or 0.75 backward.
        float ratio = mSkillTotalTime > 0f ? Mathf.Clamp01(mSkillCurTime / mSkillTotalTime) : 1f;
        _skillBar.value = mSkillForward ? ratio : 1f - ratio;
    }
}
