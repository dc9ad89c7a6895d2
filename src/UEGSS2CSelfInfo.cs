/*
 * Sends a character snapshot as one flat sequence. It starts with identity and level fields and a
 * byte, then a nested InfoState block. After that come experience, marriage, title, skin and
 * faction fields, a three-float position and dir. InfoState marshals itself in the middle of the
 * stream, so its eight fields sit between help_sacrifice_time and exp on the wire. UnMarshalBody
 * reads every value back in the same order, so any change to either method must be copied into the
 * other.
 */
using LANRAREL.Common;
using UnityEngine;

public class UEGSS2CSelfInfo : UEGSCmd
{
    /// <summary>
    /// Nested block written in the middle of the outer message. Its order is a ulong state, five
    /// uints, an int caste and a long idLeague.
    /// </summary>
    public class InfoState
    {
        public ulong state;
        public uint idChanged;
        public uint servantId;
        public uint followingId;
        public uint wingId;
        public uint horcruxId;
        public int caste;
        public long idLeague;

        public void Marshal(OctetsStreamLE os)
        {
            // The ulong goes out through a long cast. In C#'s default unchecked context the cast
            // keeps all 64 bits, so 18446744073709551615 is written as -1 and the cast back on
            // reading restores the same ulong.
            os.marshal((long)state);
            os.marshal(idChanged);
            os.marshal(servantId);
            os.marshal(followingId);
            os.marshal(wingId);
            os.marshal(horcruxId);
            os.marshal(caste);
            os.marshal(idLeague);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            state = (ulong)os.unmarshal_long();
            idChanged = os.unmarshal_uint();
            servantId = os.unmarshal_uint();
            followingId = os.unmarshal_uint();
            wingId = os.unmarshal_uint();
            horcruxId = os.unmarshal_uint();
            caste = os.unmarshal_int();
            idLeague = os.unmarshal_long();
        }
    }

    public long cid;
    public int level;
    public int pkLevel;
    public int prof;
    public int branch;
    public uint flowers;
    public byte help_sacrifice_time;
    public UEGSS2CSelfInfo.InfoState infoState;
    public long exp;
    public long spouseId;
    public int marry_status;
    public float exp_enhance_ratio;
    public int server_state;
    public int title_big_level;
    public int title_small_level;
    public uint skinId;
    public uint faction;
    public Vector3 pos;
    public int dir;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(cid);
        os.marshal(level);
        os.marshal(pkLevel);
        os.marshal(prof);
        os.marshal(branch);
        os.marshal(flowers);
        os.marshal(help_sacrifice_time);
        (infoState != null ? infoState : new UEGSS2CSelfInfo.InfoState()).Marshal(os);
        // A null infoState was written just before this as a fresh default InfoState. That keeps
        // exp and every later field at their expected positions in the stream.
        os.marshal(exp);
        os.marshal(spouseId);
        os.marshal(marry_status);
        os.marshal(exp_enhance_ratio);
        os.marshal(server_state);
        os.marshal(title_big_level);
        os.marshal(title_small_level);
        os.marshal(skinId);
        os.marshal(faction);
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(dir);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        cid = os.unmarshal_long();
        level = os.unmarshal_int();
        pkLevel = os.unmarshal_int();
        prof = os.unmarshal_int();
        branch = os.unmarshal_int();
        flowers = os.unmarshal_uint();
        help_sacrifice_time = os.unmarshal_byte();
        // A new InfoState is created on every read, so an instance held from an earlier message is
        // never reused or changed.
        infoState = new UEGSS2CSelfInfo.InfoState();
        infoState.UnMarshal(os);
        exp = os.unmarshal_long();
        spouseId = os.unmarshal_long();
        marry_status = os.unmarshal_int();
        exp_enhance_ratio = os.unmarshal_float();
        server_state = os.unmarshal_int();
        title_big_level = os.unmarshal_int();
        title_small_level = os.unmarshal_int();
        skinId = os.unmarshal_uint();
        faction = os.unmarshal_uint();
        // Vector3 arguments are evaluated left to right, so the three floats fill x, y and z in
        // the order they were written.
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        dir = os.unmarshal_int();
    }
}
