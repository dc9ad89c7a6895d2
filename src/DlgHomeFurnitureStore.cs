public class DlgHomeFurnitureStore : DlgPanel
{
    public DlgGridView typeView;
}
