/*
 * Mirrors the furniture manager's preview list. Refresh copies the preview ids into mMids and
 * rebuilds the view, so after it the cell at index i stands for mMids[i]. The create callback
 * looks each id up as a furniture object and shows its config's name and price, or empty text when
 * either is missing. PlayTweenByMid uses that same order to find a piece's cell, so it finds cells
 * only as of the last Refresh. Buying sends the manager's whole buy list in one command and closes
 * only when that list has entries.
 */
using System.Collections.Generic;

/// <summary>
/// The shopping cart of decorating: one cell for each piece of furniture previewed in the home
/// and not yet bought, with its name and price; its button buys them all and closes the cart. A piece composed plays
/// its cell's tween.
/// </summary>
public class DlgHomeShoppingCart : DlgPanel
{
    public DlgScrollView _furnitureView;
    public DlgButton _buyButton;

    private List<int> mMids = new List<int>();

    public override void OnInit()
    {
        base.OnInit();

        if (_buyButton != null)
        {
            _buyButton.SetOnClickCallback(OnBuyButtonClick);
        }
    }

    private void OnBuyButtonClick()
    {
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        List<int> previews;
        List<UEGSC2SBuyFurniture.BuyInfo> list = furnitureMan == null ? null : furnitureMan.GetBuyAllCmdInfo(out previews);
        // An empty or absent buy list sends nothing and keeps the cart open.
        if (list != null && list.Count > 0)
        {
            UEC2SCmd.BuyFurniture(list);
            Close();
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    public void PlayTweenByMid(int previewId)
    {
        // An id not in mMids gives -1, and then no tween plays.
        int index = mMids.IndexOf(previewId);
        DlgGridCell cell = _furnitureView == null || index < 0 ? null : _furnitureView.GetCell(index);
        if (cell != null)
        {
            UEUITools.PlayTween(cell.gameObject, 0, true);
        }
    }

    public void Refresh()
    {
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        List<int> mids = furnitureMan == null ? null : furnitureMan.GetPreviewHomeFurnitureList();
        mMids.Clear();
        if (mids != null)
        {
            mMids.AddRange(mids);
        }

        if (_furnitureView != null)
        {
            _furnitureView.Init(mMids.Count, OnFurnitureCellCreate);
            _furnitureView.UpdateView(-1);
        }
    }

    private void OnFurnitureCellCreate(DlgGridCell cell, int index)
    {
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        UEHomeFurnitureObjBase furniture = furnitureMan == null ? null : furnitureMan.GetFurnitureObj(mMids[index]);
        FURNITURE_CONFIG config = furniture == null ? null : furniture.mFurnitureConfig;
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel price = cell.GetCellComponent<UILabel>(1);
        if (name != null)
        {
            name.text = config == null ? string.Empty : config.name;
        }
        if (price != null)
        {
            price.text = config == null ? string.Empty : config.price.ToString();
        }
    }
}
