using UnityEngine;

/// <summary>
/// Joining a camp: its content shows once the camps' info came, with each camp's boom.
/// </summary>
public class DlgJoinTheCamp : DlgPanel
{
    public GameObject _content;
    public UILabel _firstBoomLabel;
    public UILabel _secondBoomLabel;

    public void SetBoomInfo(LANRAREL.Rpcdata.CampBoomInfo firstInfo, LANRAREL.Rpcdata.CampBoomInfo secondInfo)
    {
        if (_firstBoomLabel != null && firstInfo != null)
        {
            _firstBoomLabel.text = firstInfo.boom.ToString();
        }
        if (_secondBoomLabel != null && secondInfo != null)
        {
            _secondBoomLabel.text = secondInfo.boom.ToString();
        }
    }

    public void ShowContent()
    {
        if (_content != null)
        {
            _content.SetActive(true);
        }
    }
}
