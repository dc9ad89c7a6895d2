/// <summary>
/// The summon places open: one cell a place with the servant who stands there, if any.
/// </summary>
public class DlgServantSummonSlot : DlgPanel
{
    public DlgScrollView _slotView;

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public void UpdateView()
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();
        if (_slotView != null)
        {
            _slotView.Init(hostServant == null ? 0 : hostServant.SummonLocationNum, OnSlotCellCreate);
            _slotView.UpdateView();
        }
    }

    private void OnSlotCellCreate(DlgGridCell cell, int index)
    {
        UEHostServant.ServantItem servant = UEGlobal.GetHostServant().GetSummonServant(index);
        UILabel name = cell.GetCellComponent<UILabel>(0);
        if (name != null)
        {
            name.text = servant == null ? string.Empty : servant.GetName();
        }
    }
}
