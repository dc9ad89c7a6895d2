/// <summary>
/// Config data for a servant's shape: model path, follow style and luck skill.
/// </summary>
public class SERVANT_SHAPE_CONFIG : DATA_BASE
{
    public uint model_path;
    public FOLLOW_TYPE follow_type;
    public uint luck_skill_id;

    public enum FOLLOW_TYPE
    {
        SURROUND = 0,
        TRAILING = 1,
        FLOAT = 2,
    }
}
