using System.Collections.Generic;

/// <summary>
/// The server list: a tab a zone, and the servers of the chosen zone, one DlgServerListCell each.
/// Choosing a server selects it through UEServerMan.SetSelectID and closes the list; closing it
/// goes back to the login dialog, which shows the server chosen.
/// </summary>
public class DlgServerSelect : DlgPanel
{
    public DlgTabView _zoneView;
    public DlgScrollView _serverView;

    private int mZoneIndex = 0;

    public void SetInfo()
    {
        UEServerMan servMan = UEGlobal.GetServerListMan();
        List<UEServerZoneInfo> zones = servMan != null ? servMan.GetShowZoneLst() : null;
        if (zones == null || _zoneView == null || _serverView == null)
        {
            return;
        }

        string[] names = new string[zones.Count];
        for (int i = 0; i < zones.Count; i++)
        {
            names[i] = zones[i].ZoneName;
        }

        mZoneIndex = servMan.SelectServerZone >= 0 && servMan.SelectServerZone < zones.Count ? servMan.SelectServerZone : 0;
        _zoneView.Init(names, OnZoneSelect);
        _zoneView.UpdateView(zones.Count > 0 ? mZoneIndex : -1);
    }

    private void OnZoneSelect(DlgGridCell cell, int index)
    {
        UEServerZoneInfo zone = UEGlobal.GetServerListMan().GetZoneInfoByIndexInShow(index);
        mZoneIndex = index;
        _serverView.Init(zone != null ? zone.LstServerInfo.Count : 0, OnServerCellCreate, OnServerCellSelect);
        _serverView.UpdateView(-1);
    }

    private void OnServerCellCreate(DlgGridCell cell, int index)
    {
        UEServerZoneInfo zone = UEGlobal.GetServerListMan().GetZoneInfoByIndexInShow(mZoneIndex);
        DlgServerListCell serverCell = cell.GetComponent<DlgServerListCell>();
        if (serverCell != null)
        {
            serverCell.SetInfo(zone != null && index < zone.LstServerInfo.Count ? zone.LstServerInfo[index] : null);
        }
    }

    private void OnServerCellSelect(DlgGridCell cell, int index)
    {
        UEServerMan servMan = UEGlobal.GetServerListMan();
        servMan.SetSelectID(mZoneIndex, index);
        // SetSelectID keeps the former choice when it refuses this one.
        if (servMan.SelectInfo == null || servMan.SelectServerZone != mZoneIndex || servMan.SelectServerIdx != index)
        {
            return;
        }

        Close();
    }

    // Back on the login dialog, which shows the server chosen, if any.
    public override void OnClose()
    {
        base.OnClose();

        DlgLogin dlgLogin = UEGlobal.GetUIMan().GetDialog<DlgLogin>();
        if (dlgLogin != null)
        {
            dlgLogin.SetServerInfo();
            if (dlgLogin._mainLogin != null)
            {
                dlgLogin._mainLogin.Show(true);
            }
        }
    }
}
