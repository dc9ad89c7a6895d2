/// <summary>
/// States of a mount in the unlock system, numbered 0 to 2.
/// </summary>
public enum MountUnlockSystemStatus
{
    Unlock = 0,
    Active,
    MaxStage,
}
