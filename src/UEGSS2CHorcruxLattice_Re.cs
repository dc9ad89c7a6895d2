using LANRAREL.Common;

public class UEGSS2CHorcruxLattice_Re : UEGSCmd
{
    public int retcode;
    public int node_id;
    public int op_type;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(retcode);
        os.marshal(node_id);
        os.marshal(op_type);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        retcode = os.unmarshal_int();
        node_id = os.unmarshal_int();
        op_type = os.unmarshal_int();
    }
}
