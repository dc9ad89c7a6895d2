/// <summary>
/// A piece of the room's shell (floor, wall, door, ceiling...): one of each kind shows at a time.
/// </summary>
public class UEHomeFurnitureSingleFixed : UEHomeFurnitureObjBase
{
    public UEHomeFurnitureSingleFixed(UEHomeFurnitureMan man) : base(man)
    {
    }

    public bool mModelInited;
    public bool mModelLoadAll;

    public override bool Init(FurnitureInitInfo info)
    {
        if (!base.Init(info))
            return false;
        mModelInited = true;
        mModelLoadAll = true;
        return true;
    }
}
