/// <summary>
/// Id space numbers: essence 0, config 1, talk 2; current equals essence's 0.
/// </summary>
public static class ID_SPACE
{
    public const uint ID_SPACE_ESSENCE = 0;
    public const uint ID_SPACE_CONFIG = 1;
    public const uint ID_SPACE_TALK = 2;
    public const uint ID_SPACE_CURRENT = 0;
}
