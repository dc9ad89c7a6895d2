/// <summary>
/// Declares an empty class; it holds no fields or methods.
/// </summary>
public class UEQuickGoto
{
}
