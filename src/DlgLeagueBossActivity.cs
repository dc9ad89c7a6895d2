/// <summary>
/// An empty subclass of DlgPanel; all behaviour comes from the base.
/// </summary>
public class DlgLeagueBossActivity : DlgPanel
{
}
