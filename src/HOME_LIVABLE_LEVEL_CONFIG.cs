/// <summary>
/// Livable level config: an array of entries, each holding one livable point value.
/// </summary>
public class HOME_LIVABLE_LEVEL_CONFIG : DATA_BASE
{
    public livable_info[] need_charge;

    public class livable_info
    {
        public int livable_point;
    }
}
