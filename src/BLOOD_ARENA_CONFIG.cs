/// <summary>
/// Blood arena config record that adds one integer section number to DATA_BASE.
/// </summary>
public class BLOOD_ARENA_CONFIG : DATA_BASE
{
    public int section_num;
}
