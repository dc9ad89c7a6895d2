/// <summary>
/// The debug console: one button a profiler panel, in the order of ProfilerType, each showing or
/// hiding its panel.
/// </summary>
public class DlgConsole : DlgPanel
{
    public DlgButton[] _profilerButtons;

    public override void OnInit()
    {
        base.OnInit();
        for (int i = 0; i < _profilerButtons.Length; i++)
        {
            ProfilerType type = (ProfilerType)i;
            _profilerButtons[i].SetOnClickCallback(delegate ()
            {
                if (UEProfiler.Get() != null)
                {
                    UEProfiler.Get().SwitchShowProfiler(type);
                }
            });
        }
    }
}
