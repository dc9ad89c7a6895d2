/// <summary>
/// Kinds of background music; NONE is zero and FIGHTING is one.
/// </summary>
public enum MUSIC_DEF
{
    NONE = 0,
    FIGHTING,
}
