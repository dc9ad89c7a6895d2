/// <summary>
/// Keeps the home's maid objects; they greet the host when the host comes home.
/// </summary>
public class UEMaidObjMan : UEManager
{
    public UEMaidObjMan(UEWorld world) : base(world)
    {
    }

    public int WelcomeCount { get; private set; }

    public bool IsAllMaidEntityInit()
    {
        return true;
    }

    public void AllMaidWelcom()
    {
        WelcomeCount++;
    }
}
