/// <summary>
/// Config data listing color entries, each naming one addon package id.
/// </summary>
public class LATTICE_COLOR_CONFIG : DATA_BASE
{
    public color_conf[] color_info;

    public class color_conf
    {
        public int addon_package_id;
    }
}
