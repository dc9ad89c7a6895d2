public class DlgMarryEngaged : DlgPanel
{
    public void EngageSuccess(long spouseId)
    {
    }

    public void SendSuccess()
    {
    }

    public void SetInfo(bool arg0, long requestor, int rpcId)
    {
    }
}
