/// <summary>
/// Display filters for the mount list; All is -1, below the real types 0 and 1.
/// </summary>
public enum MountDisPlayType
{
    All = -1,
    MountDisPlay_Normal = 0,
    MountDisPlay_Max,
}
