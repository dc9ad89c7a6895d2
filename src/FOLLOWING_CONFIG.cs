/// <summary>
/// Config data for a following: model path id, quality, radius, show, drive and stand settings.
/// </summary>
public class FOLLOWING_CONFIG : DATA_BASE
{
    public uint model_path;
    public int quality;
    public float radius;
    public string show_inst_id;
    public uint show_type;
    public uint drive_mode;
    public int stand_mode;
}
