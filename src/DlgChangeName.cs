/// <summary>
/// No members of its own; DlgPanel gives all its behaviour.
/// </summary>
public class DlgChangeName : DlgPanel
{
}
