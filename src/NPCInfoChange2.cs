using LANRAREL.Common;
/// <summary>
/// The part of an NPC's info that a change message carries.
/// </summary>
public class NPCInfoChange2
{
    public long nid;
    public ulong state;
    public int incombat;
    public long portrait_roleId;

    public void Marshal(OctetsStreamLE os)
    {
        os.marshal(nid);
        os.marshal((long)state);
        os.marshal(incombat);
        os.marshal(portrait_roleId);
    }

    public void UnMarshal(OctetsStreamLE os)
    {
        nid = os.unmarshal_long();
        state = (ulong)os.unmarshal_long();
        incombat = os.unmarshal_int();
        portrait_roleId = os.unmarshal_long();
    }
}
