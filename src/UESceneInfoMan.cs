/// <summary>
/// What the server says of the scene the host is in: its PK mask and the league that holds it.
/// </summary>
public class UESceneInfoMan
{
    public UEGSS2CScenePKMask PKMask { get; private set; }
    public long OwnerLeagueID;

    public void InitSceneInfo(UEGSS2CScenePKMask cmd)
    {
        PKMask = cmd;
    }
}
