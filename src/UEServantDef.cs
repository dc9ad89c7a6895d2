/// <summary>
/// What a servant equipment operation does (UEGSS2CServantEquipOpRe's op).
/// </summary>
public static class UEServantDef
{
    public enum SERVANT_OP_TYPE
    {
        INLAY = 0,
        UNLAY,
        UPGRADE,
    }
}
