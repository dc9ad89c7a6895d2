/*
 * Sends an object id together with a GP_DAMAGE_FLAG value, long first, then the flags.
 */
using LANRAREL.Common;

public class UEGSS2CObjectFightBubbleNotify : UEGSCmd
{
    public long id;
    /// <summary>
    /// Travels as a plain int, and the casts don't check the value, so flag combinations or
    /// unlisted numbers pass through unchanged.
    /// </summary>
    public UENetDef.GP_DAMAGE_FLAG flags;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(id);
        os.marshal((int)flags);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        id = os.unmarshal_long();
        flags = (UENetDef.GP_DAMAGE_FLAG)os.unmarshal_int();
    }
}
