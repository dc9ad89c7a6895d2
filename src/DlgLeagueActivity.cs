/// <summary>
/// The league's activities (war, dinner, boss, guard core, camp battle), one cell each in that
/// order: a mark while it is open, one while the host is in its region, and the experience it
/// gave the host. The chairman opens a closed one on his line and map.
/// </summary>
public class DlgLeagueActivity : DlgChild
{
    public DlgScrollView _activityView;

    private const int ACTIVITY_COUNT = (int)UELeagueActivityMan.LeagueActivityType.LAT_CAMP_BATTLE + 1;

    public override void OnShow()
    {
        base.OnShow();
        RefreshActivity();
    }

    public void RefreshActivity()
    {
        if (_activityView != null)
        {
            _activityView.Init(UEGlobal.GetLeagueActivityMan() == null ? 0 : ACTIVITY_COUNT, OnActivityCellCreate);
            _activityView.UpdateView();
        }
    }

    private void OnActivityCellCreate(DlgGridCell cell, int index)
    {
        UELeagueActivityMan activityMan = UEGlobal.GetLeagueActivityMan();
        if (activityMan == null)
        {
            return;
        }
        UELeagueActivityMan.ActivityInfo info = activityMan.GetInfo((UELeagueActivityMan.LeagueActivityType)index);
        UISprite open = cell.GetCellComponent<UISprite>(0);
        UISprite inRegion = cell.GetCellComponent<UISprite>(1);
        UILabel exp = cell.GetCellComponent<UILabel>(2);
        if (open != null)
        {
            open.gameObject.SetActive(info.open);
        }
        if (inRegion != null)
        {
            inRegion.gameObject.SetActive(info.inRegion);
        }
        if (exp != null)
        {
            exp.text = info.exp.ToString();
        }
        DlgButton openBtn = cell.GetCellComponent<DlgButton>(3);
        UELeague league = UEGlobal.GetHostLeague();
        if (openBtn != null)
        {
            openBtn.Show(!info.open && league != null && league.HostInfo != null && league.HostInfo.caste == (byte)LEAGUE_CASTES.CASTE_CHAIRMAN);
            openBtn.SetOnClickCallback(delegate () { OpenActivity((UELeagueActivityMan.LeagueActivityType)index); });
        }
        UILabel name = cell.GetCellComponent<UILabel>(4);
        if (name != null)
        {
            name.text = UEGlobal.GetString("LEAGUE_ACTIVITY" + (index + 1));
        }
    }

    private void OpenActivity(UELeagueActivityMan.LeagueActivityType type)
    {
        UEWorld world = UEGlobal.GetCurWorld();
        if (world != null)
        {
            UEC2SDlv.SetLeagueActivity(type, UEGlobal.GetServerListMan().CurLineID, world.InstanceID);
        }
    }
}
