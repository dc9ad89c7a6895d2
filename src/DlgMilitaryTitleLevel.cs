public class DlgMilitaryTitleLevel : DlgPanel
{
    public void RefreshAllView(int arg0)
    {
    }

    public void RefreshMedalSlot(int title_big_level, int medal_slot)
    {
    }
}
