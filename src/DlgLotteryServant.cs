/// <summary>
/// Adds nothing to DlgPanel; all its behaviour comes from the base panel.
/// </summary>
public class DlgLotteryServant : DlgPanel
{
}
