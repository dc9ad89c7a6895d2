/// <summary>
/// The notifications that the game leaves to the phone while it is in the background: one cell a
/// daily notice, with its time.
/// </summary>
public class DlgPushSetting : DlgPanel
{
    public DlgScrollView _notifyView;

    private UELocalNotifyConf mConf;

    public override void OnShow()
    {
        base.OnShow();
        mConf = UEXmlConfigMan.GetInstance().GetConfig<UELocalNotifyConf>(UEXmlConfigMan.ConfigType.LocalNotify);
        _notifyView.Init(mConf == null ? 0 : mConf.LstDayRepeatNotify.Count, OnCreateCell);
        _notifyView.UpdateView();
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        UELocalNotifyConf.DayRepeatNotify notify = mConf.LstDayRepeatNotify[index];
        UILabel content = cell.GetCellComponent<UILabel>(0);
        UILabel time = cell.GetCellComponent<UILabel>(1);
        if (content != null)
        {
            content.text = notify.Content;
        }
        if (time != null)
        {
            time.text = string.Format("{0:D2}:{1:D2}", notify.Hour, notify.Minute);
        }
    }
}
