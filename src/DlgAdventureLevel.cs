public class DlgAdventureLevel : DlgPanel
{
    public void RefreshTaskCell(uint id, bool arg1)
    {
    }
}
