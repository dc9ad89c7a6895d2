using UnityEngine;

/// <summary>
/// The camp battle: the two camps' scores (total, wood, mineral, fruit), the state of each PVE award
/// level, and when the week's camp info ends. Its content shows once the info has come.
/// </summary>
public class DlgTheCamp : DlgPanel
{
    public GameObject _content;
    public UILabel _campScoreA;
    public UILabel _campScoreB;
    public UILabel _woodA;
    public UILabel _woodB;
    public UILabel _mineralA;
    public UILabel _mineralB;
    public UILabel _fruitA;
    public UILabel _fruitB;
    public UILabel _endTimeLabel;
    // One a PVE award level: the sprite named after the level's state.
    public UISprite[] _awardStates;

    public void ShowContent()
    {
        if (_content != null)
        {
            _content.SetActive(true);
        }
    }

    public void SetCampScore(uint campA, uint campB)
    {
        SetPair(_campScoreA, _campScoreB, campA, campB);
    }

    public void SetWood(uint campA, uint campB)
    {
        SetPair(_woodA, _woodB, campA, campB);
    }

    public void SetMineral(uint campA, uint campB)
    {
        SetPair(_mineralA, _mineralB, campA, campB);
    }

    public void SetFruit(uint campA, uint campB)
    {
        SetPair(_fruitA, _fruitB, campA, campB);
    }

    public void SetPVEAwardState(LANRAREL.Rpcdata.CampRewards campRewards)
    {
        for (int i = 0; campRewards != null && i < campRewards.rewards_state.Count; i++)
        {
            LANRAREL.Rpcdata.CampRewardState state = campRewards.rewards_state[i] as LANRAREL.Rpcdata.CampRewardState;
            if (state != null)
            {
                SetAwardState(i, (UECampBattleMan.CAMP_PVE_AWARD_STATE)state.reward_state);
            }
        }
    }

    public void SetAwardState(int rewardLevel, UECampBattleMan.CAMP_PVE_AWARD_STATE state)
    {
        if (_awardStates != null && rewardLevel >= 0 && rewardLevel < _awardStates.Length && _awardStates[rewardLevel] != null)
        {
            _awardStates[rewardLevel].spriteName = state.ToString();
        }
    }

    // endWeek: the server time, in seconds, at which the week's info ends; the time left is shown.
    public void SetGetCampInfoTime(int endWeek)
    {
        UEGame game = UEGlobal.GetGame();
        if (_endTimeLabel != null && game != null)
        {
            _endTimeLabel.text = UIUtility.TimeToString(endWeek - (int)game.GetServGMTTime());
        }
    }

    private static void SetPair(UILabel a, UILabel b, uint valueA, uint valueB)
    {
        if (a != null)
        {
            a.text = valueA.ToString();
        }
        if (b != null)
        {
            b.text = valueB.ToString();
        }
    }
}
