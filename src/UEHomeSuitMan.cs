using System.Collections.Generic;

/// <summary>
/// The furniture suits of the house: from the furniture in use, which templates of each suit
/// stand in the house.
/// </summary>
public class UEHomeSuitMan
{
    // The templates of the furniture in use.
    public List<uint> FurnitureInUse = new List<uint>();

    public void ResetSetSuitList()
    {
        FurnitureInUse.Clear();
    }

    public void SetSuitListWithAllFurnitureInUse()
    {
        FurnitureInUse.Clear();
        UEHomeFurnitureMan man = UEGlobal.GetFurnitureMan();
        if (man != null)
            FurnitureInUse.AddRange(man.GetHaveBuyFurnitureTid());
    }
}
