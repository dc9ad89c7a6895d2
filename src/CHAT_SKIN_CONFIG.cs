/// <summary>
/// Chat skin template: a daily limit and an unlock type with two parameters.
/// </summary>
public class CHAT_SKIN_CONFIG : DATA_BASE
{
    public int dayLimit;
    public int unlockType;
    public int unlockParam1;
    public int unlockParam2;
}
