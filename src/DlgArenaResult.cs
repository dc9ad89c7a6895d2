using UnityEngine;

/// <summary>
/// The end of an arena or tower fight (the type tells which): won or lost.
/// </summary>
public class DlgArenaResult : DlgPanel
{
    public GameObject _win;
    public GameObject _lose;

    public void Init(bool isWin, UEDungeon.DUNGEON_TYPE type)
    {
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
