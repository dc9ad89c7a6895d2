using UnityEngine;

/// <summary>
/// The end of a camp battle: the mark of the camp that won.
/// </summary>
public class DlgCampResult : DlgPanel
{
    public GameObject _campAWin;
    public GameObject _campBWin;

    public void SetWinCamp(UECampBattleMan.CAMP_ENUM camp)
    {
        if (_campAWin != null)
        {
            _campAWin.SetActive(camp == UECampBattleMan.CAMP_ENUM.CAMP_A);
        }
        if (_campBWin != null)
        {
            _campBWin.SetActive(camp == UECampBattleMan.CAMP_ENUM.CAMP_B);
        }
    }
}
