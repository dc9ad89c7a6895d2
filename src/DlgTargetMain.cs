
/// <summary>
/// The target frames: the boss frame for a boss that the host has selected, the normal frame for
/// any other NPC, none without a target.
/// </summary>
public class DlgTargetMain : DlgPanel
{
    public DlgTarget _normalTarget;
    public DlgTarget _bossTarget;

    private DlgTarget mCurTarget;

    public DlgTarget GetCurTarget()
    {
        return mCurTarget;
    }

    public override void OnShow()
    {
        base.OnShow();
        TargetUpdate();
    }

    public void TargetUpdate()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        long id = host != null ? host.GetSelTarget() : 0;
        UENPC npc = UEGlobal.GetObject(id) as UENPC;

        DlgTarget target = null;
        if (npc != null)
        {
            target = npc.IsBoss() && _bossTarget != null ? _bossTarget : _normalTarget;
        }

        if (_normalTarget != null && _normalTarget != target)
        {
            _normalTarget.Hide();
        }
        if (_bossTarget != null && _bossTarget != target)
        {
            _bossTarget.Hide();
        }

        mCurTarget = target;
        if (mCurTarget != null)
        {
            mCurTarget.Show(true);
            mCurTarget.SetTarget(id);
        }
    }
}
