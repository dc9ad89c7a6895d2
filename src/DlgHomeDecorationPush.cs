public class DlgHomeDecorationPush : DlgPanel
{
}
