/*
 * Carries four ints: result, mode, main_equip_index and assist_equip_index. Because all four share
 * one type, swapping the order on either side would misassign values without any read failing.
 */
using LANRAREL.Common;

public class UEGSS2CMegreEquipmentResutl : UEGSCmd
{
    public int result;
    public int mode;
    public int main_equip_index;
    public int assist_equip_index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(result);
        os.marshal(mode);
        os.marshal(main_equip_index);
        os.marshal(assist_equip_index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        result = os.unmarshal_int();
        mode = os.unmarshal_int();
        main_equip_index = os.unmarshal_int();
        assist_equip_index = os.unmarshal_int();
    }
}
