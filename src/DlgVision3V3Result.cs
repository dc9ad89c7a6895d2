using UnityEngine;

/// <summary>
/// The end of a 3V3 trial: won or lost, and how many sections were passed.
/// </summary>
public class DlgVision3V3Result : DlgPanel
{
    public GameObject _win;
    public GameObject _lose;
    public UILabel _passLabel;

    public void ShowResult(bool isWin, int pass)
    {
        if (_win != null)
        {
            _win.SetActive(isWin);
        }
        if (_lose != null)
        {
            _lose.SetActive(!isWin);
        }
        if (_passLabel != null)
        {
            _passLabel.text = pass.ToString();
        }
    }
}
