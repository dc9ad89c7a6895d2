using UnityEngine;

/// <summary>
/// The end of a 3V3 arena fight: won when the host's side is the side that won.
/// </summary>
public class DlgArena3V3Result : DlgPanel
{
    public GameObject _win;
    public GameObject _lose;

    public void Init(UEGSS2CArenaResult result)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        bool isWin = false;
        for (int i = 0; result != null && host != null && i < result.info.Length; i++)
        {
            if (result.info[i].roleId == host.CID)
            {
                isWin = result.info[i].battle_faction == result.win_faction;
            }
        }

        if (_win != null)
        {
            _win.SetActive(isWin);
        }
        if (_lose != null)
        {
            _lose.SetActive(!isWin);
        }
    }
}
