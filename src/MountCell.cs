using System.Collections.Generic;

/// <summary>
/// One mount as the mount list shows it.
/// </summary>
public class MountCell
{
    public int mountID;
    public string name;
    public int level;
    public bool islock = true;
    public bool isActive;
    public bool isTimeActive;
    public bool isMaxStage;
    public List<uint> mount_slot;
}
