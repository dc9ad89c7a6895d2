/// <summary>
/// A star prop of a mount still to open: its index and the stage that opens it.
/// </summary>
public class Mount_UnActiveInfo
{
    public int index;
    public int activeStage;
}
