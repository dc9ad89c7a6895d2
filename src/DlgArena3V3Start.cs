/// <summary>
/// The start of a 3V3 arena fight: the count down in whole seconds, then it closes.
/// </summary>
public class DlgArena3V3Start : DlgCountDownPanel
{
    // info: the state of the fight's start that the server sent.
    public void UpdataInfo(int info, int count_down)
    {
        StartCountDown(count_down);
    }
}
