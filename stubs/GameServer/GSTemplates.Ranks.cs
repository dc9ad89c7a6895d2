// Stands in for the game server's templates: the fight power that a role's equipment and mounts give.
public partial class GSTemplates
{
    // The worn equipment's fight power, from each essence.
    public int EquipPower(GSRole role)
    {
        int power = 0;
        foreach (GSItem item in role.equipment)
        {
            power += Attr(Find("EQUIPMENT_ESSENCE", item.tid.ToString()), "fight_power");
        }
        return power;
    }

    // The mounts' fight power: the addon package of each mount's first stage.
    public int MountPower(GSRole role)
    {
        int power = 0;
        foreach (int mount in role.mounts)
        {
            System.Xml.XmlElement conf = Find("MOUNT_CONFIG", mount.ToString());
            string[] packages = conf == null ? new string[0] : List(conf, "stage_addon_package_ids");
            power += packages.Length == 0 ? 0 : Attr(Find("ADDON_PACKAGE_CONFIG", packages[0]), "fight_power");
        }
        return power;
    }
}
