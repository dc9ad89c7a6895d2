public enum MsgOrientation
{
    IN = 0,
}
