using System.Collections.Generic;

/// <summary>
/// The furniture on sale, one cell a piece with its name and price; choosing one sets it in the
/// house to be seen before it is bought, and opens the cart.
/// </summary>
public class DlgHomeFurnitureShop : DlgPanel
{
    public DlgScrollView _furnitureView;

    private List<uint> mTids = new List<uint>();

    public override void OnShow()
    {
        base.OnShow();

        mTids.Clear();
        UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();
        if (homeMan != null)
        {
            mTids = homeMan.GetShopTids(false);
        }

        if (_furnitureView != null)
        {
            _furnitureView.Init(mTids.Count, OnFurnitureCellCreate, OnFurnitureCellSelect);
            _furnitureView.UpdateView(-1);
        }
    }

    private void OnFurnitureCellCreate(DlgGridCell cell, int index)
    {
        DATA_TYPE dt;
        FURNITURE_CONFIG config = UEGlobal.GetDataMan().GetData(mTids[index], ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel price = cell.GetCellComponent<UILabel>(1);
        if (name != null && config != null)
        {
            name.text = config.name;
        }
        if (price != null && config != null)
        {
            price.text = config.price.ToString();
        }
    }

    // The piece is seen at the house's first cell for furniture.
    private void OnFurnitureCellSelect(DlgGridCell cell, int index)
    {
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        UEHomeInstanceConf.HouseInfo house = UEGlobal.GetHomelandMan().GetCurrentHouseXML();
        if (furnitureMan == null || house == null)
        {
            return;
        }
        FurnitureInitInfo info = new FurnitureInitInfo();
        info.tid = mTids[index];
        info.cellX = house.FurnitureInitCellXZ[0];
        info.cellZ = house.FurnitureInitCellXZ[1];
        furnitureMan.AddPreviewFurniture(info);
        Close();
        UEGlobal.GetUIMan().OpenDialog<DlgHomeShoppingCart>(false);
    }
}
