/// <summary>
/// A service NPC: an NPC made from an NPC template, one the host talks to.
/// </summary>
public class UENPCServer : UENPC
{
    public UENPCServer(UENPCMan manager) : base(manager)
    {
        ClassID = OBJECT_CLASS.OCID_SERVNPC;
    }
}
