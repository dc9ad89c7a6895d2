/*
 * Extends the target panel for bosses. While a skill progress bar is shown it attaches a UI
 * effect, which is released on hide or interrupt. On each target update it switches between the
 * unbroken and broken visuals from the break gauge and plays a warning tween once when the gauge
 * falls to the threshold. When the HP bar index changes on the same target, it shakes the HP bar.
 */
using UnityEngine;

public class DlgBossTarget : DlgTarget
{
    public GameObject effectNode;
    public GameObject BeforeBroken;
    public GameObject AfterBroken;
    public string effectPath;

	/// <summary>
	/// Break gauge level at or below which the warning tween starts, e.g. at 0.2 a value of 0.15
	/// triggers it.
	/// </summary>
	public float BreakWaringValue = 0.2f;
	/// <summary>
	/// Latch so the warning tween plays once per drop below the threshold and resets once per rise
	/// above it.
	/// </summary>
	private bool BreakWaring;

    public override void ShowSkillProgress(bool forward, float totalTime, float currentTime, string skillName)
    {
        base.ShowSkillProgress(forward, totalTime, currentTime, skillName);
        if (effectNode != null)
        {
            UEGlobal.AddUIEffect(effectPath, effectNode.transform);
        }
    }

    public override void HideSkillProgress()
    {
		base.HideSkillProgress();
        if (effectNode != null)
        {
            UEGlobal.GetUIMan().ReleaseEffect(effectPath);
        }
        
    }

    public override void InterruptSkill()
    {
        base.InterruptSkill();
        if (effectNode != null)
        {
            UEGlobal.GetUIMan().ReleaseEffect(effectPath);
        }
    }

    protected override void UpdateTargetNpc(long iTargetID)
    {
		base.UpdateTargetNpc(iTargetID);

		// Break visuals are updated only while the break gauge object is active.
		if (this._breakValue.gameObject.activeSelf)
        {
            // A positive gauge means the boss is not yet broken.
            if (this._breakValue.value > 0)
            {
                if (AfterBroken != null)
                {
                    AfterBroken.SetActive(false);
                }
                if (BeforeBroken != null)
                {
                    BeforeBroken.SetActive(true);
                }
            }
            else
            {
                if (AfterBroken != null)
                {
                    // The stay tween is reset and played only when the broken node switches from
                    // inactive to active, not on every update.
                    if (!AfterBroken.activeSelf)
                    {
                        AfterBroken.SetActive(true);
						UEUITools.ResetTween(AfterBroken, (int)UEUITools.TweenStatus.PARTS_NAME_BREAK_WARING_STAY, true, true);
						UEUITools.PlayTween(AfterBroken, (int)UEUITools.TweenStatus.PARTS_NAME_BREAK_WARING_STAY, true, false);
                    }
                }
                if (BeforeBroken != null)
                {
                    BeforeBroken.SetActive(false);
                }
            }

			if (this._breakValue.value <= this.BreakWaringValue)
			{
				if (BreakWaring == false)
				{
                    UEUITools.PlayTween(BeforeBroken, (int)UEUITools.TweenStatus.PARTS_NAME_BREAK_WARING, true, false);
					this.BreakWaring = true;
				}
			}
			else
			{
				if (BreakWaring == true)
				{
					UEUITools.ResetTween(BeforeBroken, (int)UEUITools.TweenStatus.PARTS_NAME_BREAK_WARING, true, true);
					this.BreakWaring = false;
				}
			}
        }

		if (!this.ChangeTarget)
		{
			// A previous index of 0 means no earlier sample, so the first update after a target
			// change or hide does not shake the bar.
			if (preHpIndex != 0 && preHpIndex != this._hpBar.CurHpIndex)
			{
				//受伤时血格震动
				UEUITools.PlayTween(this._hpBar.gameObject, (int)UEUITools.TweenStatus.PARTS_NAME_BOSS_HP_MULSHAKE, true, false);
			}
		}
		// Recorded on every update, so a shake needs the index to differ from the very last
		// update.
		preHpIndex = this._hpBar.CurHpIndex;
    }

    public override void OnShow()
    {
        base.OnShow();
        if (BeforeBroken != null && BeforeBroken.activeInHierarchy)
        {
            UEUITools.PlayTween(BeforeBroken, (int)UEUITools.TweenStatus.PARTS_NAME_BREAK_WARING, true, false);
        }
    }

	//血格震动播放使用
	private int preHpIndex = 0;

	/// <summary>
	/// Clearing the stored index prevents a shake on the first update after the panel is shown
	/// again.
	/// </summary>
	public override void OnHide()
	{
		base.OnHide();
		preHpIndex = 0;
	}

}
