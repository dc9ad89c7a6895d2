/// <summary>
/// A call that the client hands to FunctionMan: what it goes to and which of its calls it is.
/// </summary>
public class Function
{
    public enum FunctionType
    {
        FUNCTION_SDK,
    }

    public enum CallType
    {
        SELECT_ROLE_ANALYTICS,
    }
}
