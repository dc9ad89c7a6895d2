/*
 * Sends a long playerID followed by the string newName. Reading takes them back in the same order
 * with unmarshal_String.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerRename : UEGSCmd
{
    public long playerID;
    public string newName;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(playerID);
        os.marshal(newName);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        playerID = os.unmarshal_long();
        newName = os.unmarshal_String();
    }
}
