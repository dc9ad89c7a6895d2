public class DlgHomeBoard : DlgPanel
{
    public void Refresh(LANRAREL.HomeGetVisitorMessage_Re rpc)
    {
    }
}
