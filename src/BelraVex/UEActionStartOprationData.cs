namespace BelraVex
{
    /// <summary>
    /// Settings of a step that moves an attachment: which attachment, and its new HH point on the
    /// model and CC point on itself.
    /// </summary>
    public class UEActionStartOprationData
    {
        public string AttachName;
        public string AttachedNode;
        public string AttachNode;
    }
}
