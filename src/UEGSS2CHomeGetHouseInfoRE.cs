/*
 * Wraps one nested Info record of four ints: world_id, house_id, house_state and price. The body
 * is just that record, so the command's wire form is the record's.
 */
using LANRAREL.Common;

public class UEGSS2CHomeGetHouseInfoRE : UEGSCmd
{
    /// <summary>
    /// Info.Marshal and Info.UnMarshal share one four-field order, which makes up the whole body of
    /// the outer command.
    /// </summary>
    public class Info
    {
        public int world_id;
        public int house_id;
        public int house_state;
        public int price;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(world_id);
            os.marshal(house_id);
            os.marshal(house_state);
            os.marshal(price);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            world_id = os.unmarshal_int();
            house_id = os.unmarshal_int();
            house_state = os.unmarshal_int();
            price = os.unmarshal_int();
        }
    }

    public UEGSS2CHomeGetHouseInfoRE.Info info;

    /// <summary>
    /// A null info is sent as a new Info with all four ints at zero, so the reader always gets four
    /// values.
    /// </summary>
    protected override void MarshalBody(OctetsStreamLE os)
    {
        (info != null ? info : new UEGSS2CHomeGetHouseInfoRE.Info()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        info = new UEGSS2CHomeGetHouseInfoRE.Info();
        info.UnMarshal(os);
    }
}
