public class DlgMainSendVoice : DlgChild
{
    public void InitChanelUI()
    {
    }

    public void StopRecording()
    {
    }

    public void SwitchToTeam()
    {
    }
}
