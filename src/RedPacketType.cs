public enum RedPacketType
{
    World = 0,
    League,
}
