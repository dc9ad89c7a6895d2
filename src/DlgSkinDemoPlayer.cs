public class DlgSkinDemoPlayer : Dlg3DViewPort
{
    public void ChangeGender(int getHostPlayer)
    {
    }

    public void SetSkinId(uint getSkinID, float scale, float yOffSet)
    {
    }
}
