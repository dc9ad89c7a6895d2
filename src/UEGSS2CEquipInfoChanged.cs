/*
 * Carries a player id, a weapon id, an effect level and a crc value; the body is written and read
 * in that same order, so both overrides must change together.
 */
using LANRAREL.Common;

public class UEGSS2CEquipInfoChanged : UEGSCmd
{
    public long idPlayer;
    public uint weaponID;
    public int effectLvl;
    public uint crc;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idPlayer);
        os.marshal(weaponID);
        os.marshal(effectLvl);
        os.marshal(crc);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idPlayer = os.unmarshal_long();
        weaponID = os.unmarshal_uint();
        effectLvl = os.unmarshal_int();
        crc = os.unmarshal_uint();
    }
}
