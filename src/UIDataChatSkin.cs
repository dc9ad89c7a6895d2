/// <summary>
/// UI data row from a ChatSkin element, holding one tid.
/// </summary>
public class UIDataChatSkin : UIDataBase
{
    public int tid;
}
