/// <summary>
/// Config data listing reputations, each with a name text id, a tip flag and an icon.
/// </summary>
public class REPUTATION_CONFIG : DATA_BASE
{
    public ReputaionData[] reputation_data;

    public class ReputaionData
    {
        public uint repu_name_id;
        public bool repu_isopen_tip;
        public uint repu_icon;
    }
}
