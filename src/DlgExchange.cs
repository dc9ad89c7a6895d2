/*
 * On each show it takes the first value enumerated from the UI data's Exchange dictionary as the
 * shop data (null when there is none) and loads every item-exchange config record from the data
 * manager. The scroll view gets one cell per record, and each cell's DlgExchangeItem receives the
 * shop data with its record. Refresh only asks the existing DlgExchangeItem children to refresh,
 * without rebuilding the list.
 */
using System.Collections.Generic;

/// <summary>
/// The exchange goods of the shop that the UI data names, each a DlgExchangeItem; a change of the
/// exchange counts shows them again.
/// </summary>
public class DlgExchange : DlgPanel
{
    public DlgScrollView _scrollView;

    private UIDataExchange mShopData;
    private List<DATA_BASE> mConfigs = new List<DATA_BASE>();

    public override void OnShow()
    {
        base.OnShow();
        UIDataMan uiData = UEGlobal.GetUIDataMan();
        Dictionary<int, UIDataBase> shops = uiData == null ? null : uiData.GetDataDic(UIDataType.Exchange);
        mShopData = null;
        if (shops != null)
        {
            foreach (UIDataBase shop in shops.Values)
            {
                mShopData = shop as UIDataExchange;
                break;
            }
        }
        DataMan dataMan = UEGlobal.GetDataMan();
        mConfigs = dataMan == null ? new List<DATA_BASE>() : dataMan.GetDataByType(ID_SPACE.ID_SPACE_CONFIG, DATA_TYPE.DT_ITEM_EXCHANGE_CONFIG);
        if (_scrollView != null)
        {
            _scrollView.Init(mConfigs.Count, OnCreateCell);
            _scrollView.UpdateView();
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        DlgExchangeItem item = cell.GetComponent<DlgExchangeItem>();
        // The index check keeps cell creation inside mConfigs; a record that is not an
        // ITEM_EXCHANGE_CONFIG reaches SetData as null, and so may mShopData.
        if (item != null && index < mConfigs.Count)
        {
            item.SetData(mShopData, mConfigs[index] as ITEM_EXCHANGE_CONFIG);
        }
    }

    public void Refresh()
    {
        DlgExchangeItem[] items = GetComponentsInChildren<DlgExchangeItem>();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Refresh();
        }
    }
}
