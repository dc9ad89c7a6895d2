public class DlgGemCompose : DlgPanel
{
    public void ComposeResult()
    {
    }
}
