public class DlgEquipSoulHoverOperation : DlgChild
{
    public void Init(UEIvtrEquipSoul soul, int packIndex)
    {
    }
}
