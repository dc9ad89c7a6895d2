public class DlgWelfareSignIn : DlgPanel
{
}
