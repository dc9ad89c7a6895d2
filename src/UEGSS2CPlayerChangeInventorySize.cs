/*
 * Gives a location code and its new_size, both ints, moved in that order by both methods so each
 * read lands in the right field.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerChangeInventorySize : UEGSCmd
{
    public int location;
    public int new_size;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(location);
        os.marshal(new_size);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        location = os.unmarshal_int();
        new_size = os.unmarshal_int();
    }
}
