/*
 * Carries the outcome of one growth operation: the two longs and three ints in the same order as
 * GrowthInfo's fields, followed by op_type, train_index and upgrade_suc as ints. Reading mirrors
 * writing field for field.
 */
using LANRAREL.Common;

public class UEGSS2CGeneralGrowthOpRe : UEGSCmd
{
    public long lib_id;
    public long pack_id;
    public int level;
    public int blessing;
    public int train;
    public int op_type;
    public int train_index;
    public int upgrade_suc;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(lib_id);
        os.marshal(pack_id);
        os.marshal(level);
        os.marshal(blessing);
        os.marshal(train);
        os.marshal(op_type);
        os.marshal(train_index);
        os.marshal(upgrade_suc);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        lib_id = os.unmarshal_long();
        pack_id = os.unmarshal_long();
        level = os.unmarshal_int();
        blessing = os.unmarshal_int();
        train = os.unmarshal_int();
        op_type = os.unmarshal_int();
        train_index = os.unmarshal_int();
        upgrade_suc = os.unmarshal_int();
    }
}
