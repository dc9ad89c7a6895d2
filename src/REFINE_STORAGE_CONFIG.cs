/// <summary>
/// Config data holding a count and a list of package template ids.
/// </summary>
public class REFINE_STORAGE_CONFIG : DATA_BASE
{
    public int num;
    public PACKAGE[] packages;

    public class PACKAGE
    {
        public int id_tmpl;
    }
}
