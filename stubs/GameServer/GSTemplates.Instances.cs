// Stands in for the game server's templates: the dungeons' instances.
public partial class GSTemplates
{
    // The instance (world) that a dungeon template opens, 0 when there is no such dungeon.
    public int InstanceOf(int dungeonTid)
    {
        return Attr(Find("DYNAMIC_INSTANCE_CONFIG", dungeonTid.ToString()), "id_instance");
    }
}
