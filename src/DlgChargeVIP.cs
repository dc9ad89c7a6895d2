public class DlgChargeVIP : DlgPanel
{
}
