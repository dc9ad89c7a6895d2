/// <summary>
/// A mount equipment in the pack, with the pack slot it lies in.
/// </summary>
public class MOUNTEQUIP_INFO
{
    public short Index;
    public UEIvtrMountEquip MountEquip;
}
