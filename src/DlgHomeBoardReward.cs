/// <summary>
/// A panel whose Init accepts a gather result and leaves the panel unchanged.
/// </summary>
public class DlgHomeBoardReward : DlgPanel
{
    public void Init(UEGSS2CHomeVistorGatherResult result)
    {
    }
}
