/*
 * Wraps one InfoServant; a null servant is written as a default-constructed one, and reading
 * always yields a new non-null object.
 */
using LANRAREL.Common;

public class UEGSS2CServantInfoChange : UEGSCmd
{
    public InfoServant servant;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        (servant != null ? servant : new InfoServant()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        servant = new InfoServant();
        servant.UnMarshal(os);
    }
}
