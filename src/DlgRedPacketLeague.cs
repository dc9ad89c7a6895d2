/*
 * Shows the league's red packets in a scroll view, each cell filled from the list the red packet
 * manager returns. Selecting a cell remembers its index and cell and hides the tips. It then sends
 * a grab request for a packet not yet received, or else queries that packet's receiver record.
 * When a record is present, ShowDetail shows the receiver dialog with it and refills the
 * remembered cell. UpdateView fetches the list again and reselects the remembered index with
 * notification on. OnInit clears the selection and hides the receiver dialog left from an earlier
 * visit.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the league's red packets, like DlgRedPacketWorld the world's: selecting a packet grabs it
/// or asks for its receiver record, and ShowDetail opens that record once it is present.
/// </summary>
public class DlgRedPacketLeague : DlgPanel
{
    public DlgScrollView RedPacketDisplayView;
    public GameObject tips;

    private List<RedPacketInfo> mLeagueRedPacketInfo;
    private DlgRedPacketDisplayCell mCurrentSelectedCell;
    /// <summary>
    /// -1 means nothing is selected, and ShowDetail and UpdateView leave the selection alone while
    /// it stays negative.
    /// </summary>
    private int mCurrentSelectedIndex = -1;

    public override void OnInit()
    {
        base.OnInit();
        // Cleared before the manager check, so the window opens with no selection even when the
        // manager is missing.
        mCurrentSelectedIndex = -1;
        UERedPacketMan redpacketMan = UEGlobal.GetRedPacketMan();
        if (redpacketMan == null)
        {
            return;
        }
        mLeagueRedPacketInfo = redpacketMan.LeagueRedPacket();
        if (RedPacketDisplayView != null)
        {
            // The cell count comes from this fetch of the list, and OnCreateScrollCell indexes the
            // same field. The field and the built cells therefore describe one list.
            RedPacketDisplayView.Init(mLeagueRedPacketInfo.Count, OnCreateScrollCell, OnSelectScrollCell);
            RedPacketDisplayView.UpdateView(-1);
        }

        DlgRedPacketReceiver receiverDlg = UEGlobal.GetUIMan().GetDialog<DlgRedPacketReceiver>();
        if (receiverDlg != null)
        {
            // The record of an earlier selection stays hidden until ShowDetail shows a new one.
            receiverDlg.Show(false);
        }
        if (tips != null)
        {
            // The tips stay visible until the first cell is selected, which hides them.
            tips.SetActive(true);
        }
    }

    public void ShowDetail()
    {
        // Bounds are checked against the current list, which UpdateView may have replaced since
        // the selection was made.
        if (mCurrentSelectedIndex < 0 || mLeagueRedPacketInfo == null || mCurrentSelectedIndex >= mLeagueRedPacketInfo.Count)
        {
            return;
        }
        RedPacketInfo info = mLeagueRedPacketInfo[mCurrentSelectedIndex];
        // Only a received packet whose record is present opens the record; in every other case the
        // call does nothing.
        if (info == null || !info.HasReceived() || info.mReceivedInfo == null)
        {
            return;
        }
        DlgRedPacketReceiver receiverDlg = UEGlobal.GetUIMan().GetDialog<DlgRedPacketReceiver>();
        if (receiverDlg != null)
        {
            receiverDlg.Show(true);
            receiverDlg.Init(info);
        }
        if (mCurrentSelectedCell != null)
        {
            // Refills the selected cell, so it shows the packet object now held at that index.
            mCurrentSelectedCell.Init(info);
        }
    }

    public void UpdateView()
    {
        UERedPacketMan redpacketMan = UEGlobal.GetRedPacketMan();
        if (redpacketMan == null)
        {
            return;
        }
        mLeagueRedPacketInfo = redpacketMan.LeagueRedPacket();
        if (RedPacketDisplayView != null && mCurrentSelectedIndex >= 0)
        {
            RedPacketDisplayView.SelectCell(mCurrentSelectedIndex, true);
        }
    }

    private void OnCreateScrollCell(DlgGridCell cell, int index)
    {
        DlgRedPacketDisplayCell displayCell = cell as DlgRedPacketDisplayCell;
        if (displayCell != null)
        {
            displayCell.Init(mLeagueRedPacketInfo[index]);
        }
    }

    private void OnSelectScrollCell(DlgGridCell cell, int index)
    {
        DlgRedPacketDisplayCell displayCell = cell as DlgRedPacketDisplayCell;
        mCurrentSelectedIndex = index;
        mCurrentSelectedCell = displayCell;
        if (tips != null)
        {
            tips.SetActive(false);
        }
        if (displayCell == null || displayCell.mInfo == null)
        {
            return;
        }
        // A packet not yet received is grabbed by its ID. A received one has its receiver record
        // requested with the host's CID and the packet ID.
        if (!displayCell.mInfo.HasReceived())
        {
            UEC2SCmd.ReceiveRedPacket(displayCell.mInfo.mRedPacketID);
        }
        else
        {
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            if (host != null)
            {
                UEC2SDlv.QueryRedPacketDetailInfo(host.CID, displayCell.mInfo.mRedPacketID);
            }
        }
    }
}
