public class DlgDemoNPC : Dlg3DViewPort
{
    public void SetServantId(int servantID, float scale, float yOffSet)
    {
    }
}
