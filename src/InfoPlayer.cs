/*
 * Serializes a player in two parts: the outer fields from cid to dir, then the nested InfoState
 * block, whose own Marshal and UnMarshal keep a second fixed order. Each Marshal must match its
 * UnMarshal field for field and type for type. Shifting one field misreads every field after it,
 * the state block included.
 */
using LANRAREL.Common;
using UnityEngine;

/// <summary>
/// Another player as the server describes it when the player comes into sight.
/// </summary>
public class InfoPlayer
{
    /// <summary>
    /// Status block written right after the outer dir byte; caste and bindType travel as single
    /// bytes, and the rest by their declared types.
    /// </summary>
    public class InfoState
    {
        public ulong state;
        public long idLeague;
        public byte caste;
        public uint idChanged;
        public uint idRiding;
        public long idBuddy;
        public int buddyPos;
        public byte bindType;
        public long idDoctorPlayer;
        public long idDuelTarget;
        public uint followingId;
        public uint servantId;
        public uint wingId;
        public uint horcruxId;
        public uint tidPathMove;
        public int pathMoveSeg;
        public int show_title;

        public void Marshal(OctetsStreamLE os)
        {
            // The unchecked ulong-to-long cast matches the reader's cast back, so all 64 state
            // bits round-trip.
            os.marshal((long)state);
            os.marshal(idLeague);
            os.marshal(caste);
            os.marshal(idChanged);
            os.marshal(idRiding);
            os.marshal(idBuddy);
            os.marshal(buddyPos);
            os.marshal(bindType);
            os.marshal(idDoctorPlayer);
            os.marshal(idDuelTarget);
            os.marshal(followingId);
            os.marshal(servantId);
            os.marshal(wingId);
            os.marshal(horcruxId);
            os.marshal(tidPathMove);
            os.marshal(pathMoveSeg);
            os.marshal(show_title);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            // The cast back to ulong restores values above long.MaxValue that were sent as
            // negative longs.
            state = (ulong)os.unmarshal_long();
            idLeague = os.unmarshal_long();
            caste = os.unmarshal_byte();
            idChanged = os.unmarshal_uint();
            idRiding = os.unmarshal_uint();
            idBuddy = os.unmarshal_long();
            buddyPos = os.unmarshal_int();
            bindType = os.unmarshal_byte();
            idDoctorPlayer = os.unmarshal_long();
            idDuelTarget = os.unmarshal_long();
            followingId = os.unmarshal_uint();
            servantId = os.unmarshal_uint();
            wingId = os.unmarshal_uint();
            horcruxId = os.unmarshal_uint();
            tidPathMove = os.unmarshal_uint();
            pathMoveSeg = os.unmarshal_int();
            show_title = os.unmarshal_int();
        }
    }

    public long cid;
    public int level;
    public int pkLevel;
    public int profession;
    public int branch;
    public uint skinId;
    public long spouseId;
    public int marry_status;
    public int title_big_level;
    public int title_small_level;
    public uint faction;
    public Vector3 pos;
    public byte dir;
    /// <summary>
    /// Created with the object, so a fresh InfoPlayer marshals a zeroed state block without one
    /// being assigned first.
    /// </summary>
    public InfoState infoState = new InfoState();

    public void Marshal(OctetsStreamLE os)
    {
        os.marshal(cid);
        os.marshal(level);
        os.marshal(pkLevel);
        os.marshal(profession);
        os.marshal(branch);
        os.marshal(skinId);
        os.marshal(spouseId);
        os.marshal(marry_status);
        os.marshal(title_big_level);
        os.marshal(title_small_level);
        os.marshal(faction);
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(dir);
        (infoState != null ? infoState : new InfoState()).Marshal(os);
    }

    /// <summary>
    /// Reads in Marshal's exact order; the state block comes last because Marshal writes it after
    /// dir.
    /// </summary>
    public void UnMarshal(OctetsStreamLE os)
    {
        cid = os.unmarshal_long();
        level = os.unmarshal_int();
        pkLevel = os.unmarshal_int();
        profession = os.unmarshal_int();
        branch = os.unmarshal_int();
        skinId = os.unmarshal_uint();
        spouseId = os.unmarshal_long();
        marry_status = os.unmarshal_int();
        title_big_level = os.unmarshal_int();
        title_small_level = os.unmarshal_int();
        faction = os.unmarshal_uint();
        // Arguments are evaluated left to right, so the reads fill x, y and z in write order.
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        dir = os.unmarshal_byte();
        // A new InfoState on each read, so a state object taken from an earlier UnMarshal is not
        // overwritten by this one.
        infoState = new InfoState();
        infoState.UnMarshal(os);
    }
}
