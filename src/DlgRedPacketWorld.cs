/*
 * Lists the world red packets held by the red packet manager in a scroll view and reacts to
 * selection. Picking a packet not yet received sends a receive request, while picking one already
 * received asks for its detail records. UpdateView refreshes the cached list and re-selects the
 * stored index. ShowDetail opens the receiver dialog for the selected packet once it holds
 * received data. _CurrentSelectedIndex and _CurrentSelectedCell carry the selection into these
 * later calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

internal class DlgRedPacketWorld : DlgPanel
{
    // hud
    public DlgScrollView RedPacketDisplayView;
    /// <summary>
    /// Cached list from the manager; replaced on each UpdateView and indexed by both the scroll
    /// cells and the selection index.
    /// </summary>
    private List<RedPacketInfo> WorldRedPacketInfo;    // 世界
    private DlgRedPacketDisplayCell _CurrentSelectedCell;
    public UITexture Bg;
    public GameObject tips;

    // runtime
    private int _CurrentSelectedIndex = -1;
    public string BgPath = "Interface&Atlas&Textures&Texture_BG&Rename_Bg";

    public override void OnInit()
    {
        base.OnInit();
        // -1 means nothing is selected, which makes UpdateView skip re-selection and ShowDetail
        // return early.
        _CurrentSelectedIndex = -1;
        UERedPacketMan redpacketMan = UEGlobal.GetRedPacketMan();
        if (redpacketMan == null)
        {
            return;
        }
        WorldRedPacketInfo = redpacketMan.WorldRedPacket();

        // init
        if (RedPacketDisplayView != null)
        {
            // The cell count is fixed from the list size here; OnCreateScrollCell indexes the same
            // list with those positions.
            RedPacketDisplayView.Init(WorldRedPacketInfo != null ? WorldRedPacketInfo.Count : 0, this.OnCreateScrollCell, this.OnSelectScrollCell);
            RedPacketDisplayView.UpdateView(-1);
        }

        // The receiver dialog stays hidden until ShowDetail has a received packet to show.
        DlgRedPacketReceiver receiverDlg = UEGlobal.GetUIMan().GetDialog<DlgRedPacketReceiver>();
        if (receiverDlg != null)
        {
            receiverDlg.Show(false);
        }
        if (tips != null)
        {
            tips.SetActive(true);
        }
        if (null != Bg && null == Bg.mainTexture)
        {
            UEGlobal.GetUIAsset(BgPath, MapTextureLoaded);
        }       
    }

    private void MapTextureLoaded(string str, object obj)
    {
        if(obj == null)
        {
            return;
        }
        Bg.mainTexture = obj as Texture;
    }

    public void UpdateView()
    {
        UERedPacketMan redpacketMan = UEGlobal.GetRedPacketMan();
        if (redpacketMan == null)
        {
            return;
        }
        WorldRedPacketInfo = redpacketMan.WorldRedPacket();
		if(WorldRedPacketInfo == null)
		{
			return;
		}

        // Re-selection only happens for an index still inside the refreshed list.
        if (RedPacketDisplayView != null && _CurrentSelectedIndex >= 0 && _CurrentSelectedIndex < WorldRedPacketInfo.Count)
        {
            RedPacketDisplayView.SelectCell(_CurrentSelectedIndex, true);
        }
    }

    public void ShowDetail()
    {
        // Each guard returns early: index in range, entry present, already received, and receive
        // info present.
        if (_CurrentSelectedIndex < 0 || WorldRedPacketInfo == null || _CurrentSelectedIndex >= WorldRedPacketInfo.Count)
        {
            return;
        }
        if (WorldRedPacketInfo[_CurrentSelectedIndex] == null)
        {
            return;
        }
        if (!WorldRedPacketInfo[_CurrentSelectedIndex].HasReceived())
        {
            return;
        }
        if (WorldRedPacketInfo[_CurrentSelectedIndex].mReceivedInfo == null)
        {
            return;
        }
        DlgRedPacketReceiver receiverDlg = UEGlobal.GetUIMan().GetDialog<DlgRedPacketReceiver>();
        if (receiverDlg != null)
        {
            receiverDlg.Show(true);
        }
        if (receiverDlg != null)
        {
            receiverDlg.Init(WorldRedPacketInfo[_CurrentSelectedIndex]);
        }
        if (_CurrentSelectedCell != null)
        {
            // The selected cell is initialized again so it shows the packet's new state.
            _CurrentSelectedCell.Init(WorldRedPacketInfo[_CurrentSelectedIndex]);            
        }
    }

    #region 回调

    private void OnCreateScrollCell(DlgGridCell cell, int index)
    {
        DlgRedPacketDisplayCell displayCell = cell as DlgRedPacketDisplayCell;
        if (displayCell != null)
        {
            displayCell.Init(WorldRedPacketInfo[index]);
        }
    }

    private void OnSelectScrollCell(DlgGridCell cell, int index)
    {
        DlgRedPacketDisplayCell displayCell = cell as DlgRedPacketDisplayCell;
        _CurrentSelectedIndex = index;
        _CurrentSelectedCell = displayCell;
        if (tips != null)
        {
            tips.SetActive(false);
        }
        if (displayCell != null && displayCell.mInfo != null)
        {
            // 红包没抢
            if (!displayCell.mInfo.HasReceived())
            {
                // Unreceived packets trigger a receive request by ID; received ones query detail
                // records with the host's CID, and no query is sent without a host player.
                UEC2SCmd.ReceiveRedPacket(displayCell.mInfo.mRedPacketID);
            }            
            else
            {
                // 请求红包记录             
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                if(host == null)
                {
                    return;
                }
                UEC2SDlv.QueryRedPacketDetailInfo(host.CID, displayCell.mInfo.mRedPacketID);
            }  
        }
    }

    #endregion 事件回调

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UEUITools.ReleaseAsset(BgPath, MapTextureLoaded, true);
    }
}
