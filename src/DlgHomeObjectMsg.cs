/// <summary>
/// The host before a house: the question whether to go in, and OK or cancel, which answer the
/// asker with the house. It closes when the host leaves the region that asked.
/// </summary>
public class DlgHomeObjectMsg : DlgPanel
{
    public UILabel _msgLabel;
    public DlgButton _okButton;
    public DlgButton _cancelButton;

    private System.Action<bool, object> mCallback;
    private UEGSS2CSyncHouseInfo.house_info mHouseInfo;
    private uint mRegionID;

    public override void OnInit()
    {
        base.OnInit();

        if (_okButton != null)
        {
            _okButton.SetOnClickCallback(OnOkButtonClick);
        }

        if (_cancelButton != null)
        {
            _cancelButton.SetOnClickCallback(OnCancelButtonClick);
        }
    }

    public void Init(string msg, System.Action<bool, object> callback, bool flag, uint regionID, UEGSS2CSyncHouseInfo.house_info houseInfo)
    {
        mCallback = callback;
        mRegionID = regionID;
        mHouseInfo = houseInfo;

        if (_msgLabel != null)
        {
            _msgLabel.text = msg;
        }
    }

    protected override void Tick()
    {
        base.Tick();

        UEWorld world = UEGlobal.GetCurWorld();
        if (mRegionID != 0 && world != null && !world.IsInRegion(mRegionID))
        {
            mCallback = null;
            mRegionID = 0;
            Close();
        }
    }

    private void OnOkButtonClick()
    {
        Answer(true);
    }

    private void OnCancelButtonClick()
    {
        Answer(false);
    }

    private void Answer(bool ok)
    {
        System.Action<bool, object> callback = mCallback;
        mCallback = null;
        mRegionID = 0;
        Close();

        if (callback != null)
        {
            callback(ok, mHouseInfo);
        }
    }
}
