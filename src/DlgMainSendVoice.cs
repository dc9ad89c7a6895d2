/// <summary>
/// The main screen's voice button and the channel its voice goes to: the team's while the host is
/// in a team, the world's otherwise. Each channel's mark shows while it is the one chosen.
/// </summary>
public class DlgMainSendVoice : DlgChild
{
    public UISprite _worldChannel;
    public UISprite _teamChannel;

    private UENetDef.ChatChannel mChannel = UENetDef.ChatChannel.WORLD;

    public UENetDef.ChatChannel Channel
    {
        get { return mChannel; }
    }

    public void InitChanelUI()
    {
        UETeamMan teamMan = UEGlobal.GetTeamMan();
        bool inTeam = teamMan != null && teamMan.GetTeamByPlayId(UEGlobal.GetHostPlayerID()) != null;
        SetChannel(inTeam ? UENetDef.ChatChannel.TEAM : UENetDef.ChatChannel.WORLD);
    }

    // The main screen's voice channel starts no recording, so there is none to stop.
    public void StopRecording()
    {
    }

    public void SwitchToTeam()
    {
        SetChannel(UENetDef.ChatChannel.TEAM);
    }

    private void SetChannel(UENetDef.ChatChannel channel)
    {
        mChannel = channel;
        if (_worldChannel != null)
        {
            _worldChannel.gameObject.SetActive(channel == UENetDef.ChatChannel.WORLD);
        }
        if (_teamChannel != null)
        {
            _teamChannel.gameObject.SetActive(channel == UENetDef.ChatChannel.TEAM);
        }
    }
}
