/// <summary>
/// A DATA_BASE record holding an array of nested Progress entries, each an exp bonus level range.
/// </summary>
public class ServerProgressConfig : DATA_BASE
{
    public Progress[] progress;

    public class Progress
    {
        public int exp_bonus_level_min;
        public int exp_bonus_level_max;
    }
}
