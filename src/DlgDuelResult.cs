using UnityEngine;

/// <summary>
/// The end of a duel: won, lost or drawn, one mark each.
/// </summary>
public class DlgDuelResult : DlgPanel
{
    public enum DUEL_RESULT
    {
        DUEL_WIN,
        DUEL_LOSE,
        DUEL_DRAW,
    }

    public GameObject _win;
    public GameObject _lose;
    public GameObject _draw;

    public void SetResult(DUEL_RESULT result)
    {
        if (_win != null)
        {
            _win.SetActive(result == DUEL_RESULT.DUEL_WIN);
        }
        if (_lose != null)
        {
            _lose.SetActive(result == DUEL_RESULT.DUEL_LOSE);
        }
        if (_draw != null)
        {
            _draw.SetActive(result == DUEL_RESULT.DUEL_DRAW);
        }
    }
}
