using UnityEngine;

/// <summary>
/// The experience bar over the main UI, which the large experience animation fills. Shown once for
/// an animation (Once), it hides when the animation is over. Its label tells the bar's percent.
/// </summary>
public class DlgExpProgress : DlgPanel
{
    public UISlider ExpProgress;
    public UILabel _percentLabel;

    public bool Once;

    public void ShowLabelInMain(bool show)
    {
        if (_percentLabel != null)
        {
            _percentLabel.gameObject.SetActive(show);
        }
    }

    protected override void Tick()
    {
        base.Tick();

        DlgCommonExp commonExp = UEGlobal.GetUIMan().GetDialog<DlgCommonExp>();
        bool playing = commonExp != null && commonExp._largeExp != null && commonExp._largeExp.IsPlaying;
        // Out of the animation the bar holds the host's exp against his level's need.
        if (!playing && ExpProgress != null)
        {
            long nowExp;
            long maxExp;
            UEPlayerUtil.GetExp(out nowExp, out maxExp);
            ExpProgress.value = maxExp > 0 ? (float)nowExp / maxExp : 0f;
        }

        if (_percentLabel != null && ExpProgress != null)
        {
            _percentLabel.text = Mathf.FloorToInt(ExpProgress.value * 100f) + "%";
        }

        if (Once && !playing)
        {
            Once = false;
            Hide();
        }
    }
}
