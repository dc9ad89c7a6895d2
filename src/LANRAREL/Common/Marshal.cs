namespace LANRAREL.Common
{
    /// <summary>
    /// A value that writes itself to and reads itself from an OctetsStream.
    /// </summary>
    public interface Marshal
    {
        OctetsStream marshal(OctetsStream os);
        OctetsStream unmarshal(OctetsStream os);
    }
}
