/// <summary>
/// Red packet channels; the values 16 and 32 are distinct single bits.
/// </summary>
public enum RedPacketType
{
    World = 16,
    League = 32,
}
