/// <summary>
/// A welfare activity: an activity whose awards the server counts for the host.
/// </summary>
public class UEWelfareBase : UEActivityBase
{
    public UEWelfareBase(long id) : base(id)
    {
    }
}
