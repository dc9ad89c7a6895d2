/// <summary>
/// The count down before a battle starts, in whole seconds; it closes at zero.
/// </summary>
public class DlgBattleStart : DlgCountDownPanel
{
    public void SetCutDownTime(int count_down)
    {
        StartCountDown(count_down);
    }
}
