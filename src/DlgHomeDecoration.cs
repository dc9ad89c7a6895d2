public class DlgHomeDecoration : DlgPanel
{
    public void PlayComposeAnim()
    {
    }
}
