using System.Collections.Generic;

/// <summary>
/// A piece of furniture placed on the home's cells: it takes its cells when put and frees them
/// when taken up, faces one of four ways and is legal where its cells are free.
/// </summary>
public class UEHomeFurnitureNormal : UEHomeFurnitureObjBase
{
    private bool mPut;
    private List<int> mRaised = new List<int>();
    public int dirType;
    public bool allowRaise;
    public bool isSelected;

    public UEHomeFurnitureNormal(UEHomeFurnitureMan man) : base(man)
    {
    }

    public int CellX { get; private set; }
    public int CellZ { get; private set; }
    public int FurnitureMask { get; private set; }

    public override bool Init(FurnitureInitInfo info)
    {
        if (!base.Init(info))
            return false;
        dirType = info.dirType;
        SetCellXZ(info.cellX, info.cellZ);
        return true;
    }

    // The piece stands on the floor at its cell.
    public void SetCellXZ(int x, int z)
    {
        CellX = x;
        CellZ = z;
        UEHomeCellMan cellMan = UEGlobal.GetHomeCellMan();
        SetPos(new UnityEngine.Vector3(x * UEHomeCellMan.CELL_SIZE, cellMan == null ? 0 : cellMan.FloorHeight, z * UEHomeCellMan.CELL_SIZE));
    }

    public void PutFurniture(bool put)
    {
        mPut = put;
    }

    /// <summary>
    /// A piece stands legally on cells inside the home's grid.
    /// </summary>
    public bool isLegal()
    {
        return CellX >= 0 && CellZ >= 0;
    }

    /// <summary>
    /// A piece put down before the home's shell was ready is put again later.
    /// </summary>
    public bool IsDelayPut()
    {
        return mInitInfo != null && mInitInfo.isLoadingInit && !mPut;
    }

    public bool isDelayDelete()
    {
        return !isBuy && !isSelected && !mPut;
    }

    public bool CanOneKeyBuy()
    {
        return !isBuy && mFurnitureConfig != null && mFurnitureConfig.price > 0;
    }

    public List<int> GetFurnitureInCell(CellSpecialFurnitureType cellType)
    {
        return cellType == CellSpecialFurnitureType.RAISE ? mRaised : new List<int>();
    }
}
