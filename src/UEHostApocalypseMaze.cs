/// <summary>
/// The endless maze: the host's last info, operation answer and drop as the server sent them, and
/// the result shown when a run ends. A layer is named by the reputation that reaching it gives.
/// </summary>
public class UEHostApocalypseMaze
{
    public UEGSS2CApocalypseMazeInfo Info { get; private set; }
    public UEGSS2CApocalypseMazeRe LastOpRe { get; private set; }
    public UEGSS2CApocalypseMazeDrop LastDrop { get; private set; }
    public bool LastResultWin { get; private set; }
    public int LastResultInstance { get; private set; }

    public void OnGsCmdApocalypseMazeInfo(UEGSS2CApocalypseMazeInfo cmd)
    {
        Info = cmd;
    }

    public void OnGsCmdApocalypseMazeOpRe(UEGSS2CApocalypseMazeRe cmd)
    {
        LastOpRe = cmd;
    }

    public void OnGsCmdApocalypseMazeDropItemRe(UEGSS2CApocalypseMazeDrop cmd)
    {
        LastDrop = cmd;
    }

    public void ShowMazeResult(bool win, int instId)
    {
        LastResultWin = win;
        LastResultInstance = instId;
        UEGlobal.ShowNotify(UEGlobal.GetString(win ? "APOCALYPSE_MAZE_WIN" : "APOCALYPSE_MAZE_FAIL"), DlgTipMan.MessageType.ERROR);
    }

    /// <summary>
    /// The layer a maze reputation stands for: each layer gives one reputation.
    /// </summary>
    public string GetLayerName(int repuValue, bool withNumber)
    {
        return withNumber ? string.Format(UEGlobal.GetString("APOCALYPSE_MAZE_LAYER"), repuValue) : UEGlobal.GetString("APOCALYPSE_MAZE_LAYER");
    }
}
