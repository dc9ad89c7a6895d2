/// <summary>
/// Experience the host can make up for days missed: the server's offer, whether the small button
/// of it shows, and taking it (the experience then comes with the compensation reason).
/// </summary>
public class UEExpCompensationMan
{
    public UEGSS2CCompensateExpInfo Info { get; private set; }
    public bool CanShowSmalExpBtn { get; private set; }

    public void ExpCompensationComming(UEGSS2CCompensateExpInfo cmd)
    {
        Info = cmd;
        CanShowSmalExpBtn = cmd != null;
    }

    /// <summary>
    /// The compensation was taken: nothing is offered until the server offers again.
    /// </summary>
    public void GetCompensation()
    {
        Info = null;
        CanShowSmalExpBtn = false;
    }
}
