/*
 * Fills one server row from a UEServerInfo. IsNew picks which of the two row variants is shown and
 * which label gets the name. IsResentServer toggles its own marker, and SevState lights at most
 * one of three status icons. A null info hides every variant and icon through Clear.
 */
using UnityEngine;
using BelraVex;

public class DlgServerListCell : DlgScrollCell
{
    public GameObject NormalServer;
    public GameObject NewServer;
    public GameObject ResentServer;

    public UILabel NormalServerName;
    public UILabel NewServerName;

    public GameObject Hot;
    public GameObject Normal;
    public GameObject NoPing;

    /// <summary>
    /// Hides all row variants and status icons but leaves the text of both name labels as it was.
    /// </summary>
    public void Clear()
    {
        NormalServer.SetActive(false);
        NewServer.SetActive(false);
        ResentServer.SetActive(false);

        Hot.SetActive(false);
        Normal.SetActive(false);
        NoPing.SetActive(false);
    }

    public void SetInfo(UEServerInfo info)
    {
        if (info == null)
        {
            Clear();
            return;
        }

        if (info.IsNew)
        {
            NormalServer.SetActive(false);
            NewServer.SetActive(true);
        }
        else
        {
            NormalServer.SetActive(true);
            NewServer.SetActive(false);
        }

        if (info.IsResentServer)
        {
            ResentServer.SetActive(true);
        }
        else
        {
            ResentServer.SetActive(false);
        }

        SetName(info.ServerName, info.IsNew);
        SetSevState(info.SevState);

    }

    /// <summary>
    /// All three icons are hidden first, so a state other than HOT, NORMAL or MAINTAIN shows none
    /// of them.
    /// </summary>
    void SetSevState(SERVER_STATE state)
    {
        Hot.SetActive(false);
        Normal.SetActive(false);
        NoPing.SetActive(false);

        switch (state)
        {
            case SERVER_STATE.HOT:
                Hot.SetActive(true);
                break;
            case SERVER_STATE.NORMAL:
                Normal.SetActive(true);
                break;
            case SERVER_STATE.MAINTAIN:
                NoPing.SetActive(true);
                break;
        }
    }

    void SetName(string name, bool isnew)
    {
        // Both labels are emptied before one is filled, so a name set by an earlier SetInfo call
        // with the other IsNew value does not stay in the hidden label.
        NormalServerName.text = string.Empty;
        NewServerName.text = string.Empty;
        if (isnew)
        {
            NewServerName.text = name;
        }
        else
        {
            NormalServerName.text = name;
        }
    }
}
