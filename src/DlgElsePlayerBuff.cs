using System.Collections.Generic;
public class DlgElsePlayerBuff : DlgChild
{
    public void SetBuffInfo(System.Collections.Generic.List<BuffInfo> arg0)
    {
    }
}
