/*
 * Holds the latest messages of the player transform dungeon. A start message clears everything and
 * then stores itself, kill messages build up in a list, and score and result messages each replace
 * the one before until the next start or ClearAllInfo.
 */
using System.Collections.Generic;

/// <summary>
/// The transform dungeon: its start, the kills, the scores as they are synced and the result.
/// </summary>
public class UEPlayerTransformMan
{
    private List<UEGSS2CPlayerTransformKillInfo> mKillInfos = new List<UEGSS2CPlayerTransformKillInfo>();

    public UEGSS2CPlayerTransformInstStart StartInfo { get; private set; }
    public UEGSS2CPlayerTransformInstInfo ScoreInfo { get; private set; }
    public UEGSS2CPlayerTransformInstResult Result { get; private set; }

    public void OnInstStartCmd(UEGSS2CPlayerTransformInstStart cmd)
    {
        // Clearing first keeps a previous run's kills, score and result out of this one.
        ClearAllInfo();
        StartInfo = cmd;
    }

    public void OnKillInfoCmd(UEGSS2CPlayerTransformKillInfo cmd)
    {
        AddInfo(cmd);
    }

    public void AddInfo(UEGSS2CPlayerTransformKillInfo cmd)
    {
        // Contains uses the type's Equals, so the same message object added twice is stored once.
        if (!mKillInfos.Contains(cmd))
            mKillInfos.Add(cmd);
    }

    public List<UEGSS2CPlayerTransformKillInfo> GetKillInfos()
    {
        // The live list is returned, so callers see later additions and clears.
        return mKillInfos;
    }

    public void OnSyncScoreCmd(UEGSS2CPlayerTransformInstInfo cmd)
    {
        ScoreInfo = cmd;
    }

    public void OnResultCmd(UEGSS2CPlayerTransformInstResult cmd)
    {
        Result = cmd;
    }

    public void ClearAllInfo()
    {
        mKillInfos.Clear();
        StartInfo = null;
        ScoreInfo = null;
        Result = null;
    }
}
