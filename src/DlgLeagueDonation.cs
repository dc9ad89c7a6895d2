/// <summary>
/// The league donations: for each donation task, the times the host donated of the times he may.
/// </summary>
public class DlgLeagueDonation : DlgPanel
{
    // The donation tasks, one label each in _timesLabels.
    private static readonly uint[] DONATION_TASKS = new uint[] { 736U, 884U, 885U };

    public UILabel[] _timesLabels;

    public override void OnShow()
    {
        base.OnShow();
        RefreshTimes();
    }

    public void RefreshTimes()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask == null || _timesLabels == null)
        {
            return;
        }
        for (int i = 0; i < DONATION_TASKS.Length && i < _timesLabels.Length; i++)
        {
            if (_timesLabels[i] != null)
            {
                _timesLabels[i].text = hostTask.GetTaskCompleteDes(DONATION_TASKS[i]);
            }
        }
    }
}
