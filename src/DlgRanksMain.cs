/// <summary>
/// The rankings: one button a ranking, each opening its ranking's window.
/// </summary>
public class DlgRanksMain : DlgPanel
{
    /// <summary>
    /// Buttons in the same order as OPEN_RANKS, so button i opens the ranking of entry i.
    /// </summary>
    public DlgButton[] _rankButtons;

    /// <summary>
    /// One opener per ranking, in button order: entry 0 opens the level ranking and entry 18 opens
    /// the 3V3 ranking. Each opener asks the UI manager to open its dialog, passing false. Each one
    /// is a parameterless anonymous method, so it ignores the callback's arguments, and the one
    /// static array is shared by every instance of this window.
    /// </summary>
    private static readonly DlgButton.ButtonDelegate[] OPEN_RANKS =
    {
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankPlayerlevel>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankPlayerFightPoint>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankMountFightPoint>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankWingFightPoint>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankServentFightPoint>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankOccupationLevel>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankBadmen>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankFlower>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankAchievement>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankPretige>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankHomePoint>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankCampPersonal>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankHorcruxFightPoint>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankMilitaryTitleFightPoint>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankLeague>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankCampLeague>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankHundredTower>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRankPlayerArena>(false); },
        delegate { UEGlobal.GetUIMan().OpenDialog<DlgRank3V3>(false); },
    };

    public override void OnInit()
    {
        base.OnInit();
        // Binds only as many buttons as both arrays hold. With 20 buttons and 19 openers, the last
        // button gets no callback. With 5 buttons, only the first 5 rankings are bound. A null
        // button array binds nothing.
        for (int i = 0; _rankButtons != null && i < _rankButtons.Length && i < OPEN_RANKS.Length; i++)
        {
            // Button i gets opener i as its click callback, replacing any earlier callback set
            // through SetOnClickCallback.
            _rankButtons[i].SetOnClickCallback(OPEN_RANKS[i]);
        }
    }
}
