public class DlgArenaCombatLog : DlgPanel
{
    public void RefreshUI(LANRAREL.GetPvpladderRecord_Re pProtocol)
    {
    }
}
