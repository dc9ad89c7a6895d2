// Stands in for the game server's templates: the fight power that a role's equipment, mounts and
// horcruxes give.
using System.Xml;

public partial class GSTemplates
{
    public int Power(GSRole role)
    {
        return EquipPower(role) + MountPower(role) + HorcruxPower(role);
    }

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
            XmlElement conf = Find("MOUNT_CONFIG", mount.ToString());
            string[] packages = conf == null ? new string[0] : List(conf, "stage_addon_package_ids");
            power += packages.Length == 0 ? 0 : Attr(Find("ADDON_PACKAGE_CONFIG", packages[0]), "fight_power");
        }
        return power;
    }

    // The horcruxes' fight power: the base power of each prop of each horcrux's stage (an unlocked
    // horcrux is at stage 1, and rises from there).
    public int HorcruxPower(GSRole role)
    {
        int power = 0;
        foreach (uint horcrux in role.horcruxes)
        {
            int raised;
            role.vars.TryGetValue("horcrux." + horcrux, out raised);
            XmlElement conf = Find("HORCRUX_STAGE_CONFIG", (horcrux * 100 + 1 + raised).ToString());
            for (int i = 0; conf != null && i < conf.GetElementsByTagName("attr_items").Count; i++)
            {
                power += Attr((XmlElement)conf.GetElementsByTagName("attr_items")[i], "fight_power_base");
            }
        }
        return power;
    }
}
