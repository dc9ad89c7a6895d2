/// <summary>
/// Defines integer codes for the kinds of game events that can raise a help hint, one code for a
/// hint that needs no parameter, and a plain record that pairs a buff and a level with a help hint
/// ID.
/// </summary>
public class HelpEventType
{
    public const int REACH_LEVEL = 0;
    public const int ACCEPT_TASK = 1;
    public const int FINISH_TASK = 2;
    public const int GAIN_SPEC_ITEM = 3;
    public const int USE_SPEC_ITEM = 4;
    public const int EQUIP_SPEC_ITEM = 5;
    public const int FINISH_SPEC_TALK = 6;
    public const int NO_PARAM = 7;
    public const int BUFF_TO_SPEC_LEVEL = 8;
    public const int START_SPEC_TALK = 9;
    public const int OPEN_SPEC_DLG = 10;
}


public class NoParamHelpHint
{
    public const int ENTER_GAME = 0;
}

public class BuffPair
{
    /// <summary>
    /// Stores the three values as given, with no checks.
    /// </summary>
    public BuffPair(int id, int lvl, int help)
    {
        buffID = id;
        level = lvl;
        helphintID = help;
    }
    public int buffID { get; set; }
    public int level { get; set; }
    public int helphintID { get; set; }
}
