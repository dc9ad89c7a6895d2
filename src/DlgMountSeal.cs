/// <summary>
/// An empty subclass of DlgPanel; all its behaviour is inherited.
/// </summary>
public class DlgMountSeal : DlgPanel
{
}
