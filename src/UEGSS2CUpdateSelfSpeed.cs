/*
 * Three floats travel in the fixed order speed, mount_speed, fly_speed. Reordering them on only
 * one side would shift every value into the wrong field.
 */
using LANRAREL.Common;

public class UEGSS2CUpdateSelfSpeed : UEGSCmd
{
    public float speed;
    public float mount_speed;
    public float fly_speed;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(speed);
        os.marshal(mount_speed);
        os.marshal(fly_speed);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        speed = os.unmarshal_float();
        mount_speed = os.unmarshal_float();
        fly_speed = os.unmarshal_float();
    }
}
