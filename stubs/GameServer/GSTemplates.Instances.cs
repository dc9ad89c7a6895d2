// Stands in for the game server's templates: the dungeons' instances.
using System.Xml;
using UnityEngine;

public partial class GSTemplates
{
    // The instance (world) that a dungeon template opens, 0 when there is no such dungeon.
    public int InstanceOf(int dungeonTid)
    {
        return Attr(Find("DYNAMIC_INSTANCE_CONFIG", dungeonTid.ToString()), "id_instance");
    }

    // A number of a dungeon template (its type, length, entries a day); 0 when it has none.
    public int DungeonValue(int dungeonTid, string name)
    {
        return Attr(Find("DYNAMIC_INSTANCE_CONFIG", dungeonTid.ToString()), name);
    }

    // Where a role enters the dungeon's instance ("x,y,z"); the origin when it names none.
    public Vector3 EnterPos(int dungeonTid)
    {
        XmlElement conf = Find("DYNAMIC_INSTANCE_CONFIG", dungeonTid.ToString());
        string[] xyz = conf == null ? new string[0] : conf.GetAttribute("enter_pos").Split(',');
        return xyz.Length == 3 ? new Vector3(float.Parse(xyz[0]), float.Parse(xyz[1]), float.Parse(xyz[2])) : Vector3.zero;
    }
}
