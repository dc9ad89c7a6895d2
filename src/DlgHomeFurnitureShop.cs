public class DlgHomeFurnitureShop : DlgPanel
{
}
