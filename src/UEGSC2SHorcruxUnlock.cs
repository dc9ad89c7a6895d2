/*
 * Command 23 with one uint, horcrux_id, unlike the int horcrux_id of commands 24 to 26. It is read
 * back with unmarshal_uint.
 */
using LANRAREL.Common;

public class UEGSC2SHorcruxUnlock : UEGSCmd
{
    public const ushort CMD_ID = 23;

    public UEGSC2SHorcruxUnlock() : base(CMD_ID)
    {
    }

    public uint horcrux_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(horcrux_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        horcrux_id = os.unmarshal_uint();
    }
}
