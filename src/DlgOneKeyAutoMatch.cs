/// <summary>
/// Declares nothing beyond what DlgPanel already provides.
/// </summary>
public class DlgOneKeyAutoMatch : DlgPanel
{
}
