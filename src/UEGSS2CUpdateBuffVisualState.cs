/*
 * Sends a long who, followed by a compact-length-prefixed list of single bytes. A null list is
 * written as an empty one.
 */
using System.Collections.Generic;
using LANRAREL.Common;

public class UEGSS2CUpdateBuffVisualState : UEGSCmd
{
    public long who;
    public List<byte> buffVisualState;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(who);
        // The count uses the stream's compact encoding, not a fixed int, so the reader must use
        // uncompact_uint32 to stay aligned.
        os.compact_uint32(buffVisualState == null ? 0u : (uint)buffVisualState.Count);
        for (int i = 0; buffVisualState != null && i < buffVisualState.Count; i++)
        {
            os.marshal(buffVisualState[i]);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        who = os.unmarshal_long();
        int nbuffVisualState = (int)os.uncompact_uint32();
        // Reading always builds a fresh list with its capacity set to the prefix, even when that
        // prefix is 0.
        buffVisualState = new List<byte>(nbuffVisualState);
        for (int i = 0; i < nbuffVisualState; i++)
        {
            byte ei = default(byte);
            ei = os.unmarshal_byte();
            buffVisualState.Add(ei);
        }
    }
}
