/*
 * Marshal and UnMarshal write and read the same seventeen fields in one order, so the two must
 * change together. Adding, moving or retyping one field shifts every field read after it. Position
 * goes as three floats and facing as a single byte.
 */
using LANRAREL.Common;
using UnityEngine;

/// <summary>
/// An NPC as the server describes it when the NPC comes into sight or changes.
/// </summary>
public class InfoNPC
{
    public long nid;
    public uint tid;
    public uint sourceTid;
    public ulong state;
    public Vector3 pos;
    public byte dir;
    public long portrait_roleId;
    public bool isAggressive;
    public float strong_factor;
    public int incombat;
    public uint faction;
    public long idSummonedMaster;
    public long idSummonedTeam;
    public long idSummonedLeague;
    public uint tidSummonPack;
    public string name;
    public int stand_action;

    public void Marshal(OctetsStreamLE os)
    {
        os.marshal(nid);
        os.marshal(tid);
        os.marshal(sourceTid);
        // The ulong state travels as a long. The unchecked casts here and in UnMarshal keep all 64
        // bits, so values above long.MaxValue survive the round trip.
        os.marshal((long)state);
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(dir);
        os.marshal(portrait_roleId);
        os.marshal(isAggressive);
        os.marshal(strong_factor);
        os.marshal(incombat);
        os.marshal(faction);
        os.marshal(idSummonedMaster);
        os.marshal(idSummonedTeam);
        os.marshal(idSummonedLeague);
        os.marshal(tidSummonPack);
        // A null name is sent as an empty string, so the string field is always present in the
        // stream.
        os.marshal(name != null ? name : string.Empty);
        os.marshal(stand_action);
    }

    public void UnMarshal(OctetsStreamLE os)
    {
        nid = os.unmarshal_long();
        tid = os.unmarshal_uint();
        sourceTid = os.unmarshal_uint();
        state = (ulong)os.unmarshal_long();
        // C# evaluates arguments left to right, so the three reads fill x, y and z in the order
        // Marshal wrote them.
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        dir = os.unmarshal_byte();
        portrait_roleId = os.unmarshal_long();
        isAggressive = os.unmarshal_boolean();
        strong_factor = os.unmarshal_float();
        incombat = os.unmarshal_int();
        faction = os.unmarshal_uint();
        idSummonedMaster = os.unmarshal_long();
        idSummonedTeam = os.unmarshal_long();
        idSummonedLeague = os.unmarshal_long();
        tidSummonPack = os.unmarshal_uint();
        name = os.unmarshal_String();
        stand_action = os.unmarshal_int();
    }
}
