public class DlgDungeon : DlgPanel
{
    public UILabel _vitalLabel;

    public void CheckRegisterFlag()
    {
    }

    public DlgDungeonCell GetCurrentSelectCell()
    {
        return null;
    }

    public DlgDungeonCell GetDungeonCell(uint tid)
    {
        return null;
    }
}
