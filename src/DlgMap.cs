/*
 * Shows the map of the current world's instance. It loads the map picture by path and places the
 * host's mark through a UEMapInfo built from the instance's corner coordinates and size. Showing
 * the panel calls GetLineList for the host. RefreshLine and RefreshEnemy copy the lists they are
 * given and rebuild their scroll views, keeping only enemies with a non-zero blonline. Selecting a
 * line asks the host to change to it. Tick moves the mark every frame, and closing releases the
 * map asset.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map of the instance the host is in: the map picture, the host's mark on it (kept in place
/// each frame), the lines of the server to change to, and the enemies on line. Opening it asks the
/// server for the line list.
/// </summary>
public class DlgMap : DlgPanel
{
    public UITexture _mapTexture;
    public Transform _hostMark;
    public DlgScrollView _lineView;
    public DlgScrollView _enemyView;

    private UEMapInfo mMapInfo = null;
    private string mMapPath = null;
    private List<LANRAREL.Rpcdata.LineInfo> mLines = new List<LANRAREL.Rpcdata.LineInfo>();
    private List<LANRAREL.Rpcdata.EnemyInfo> mEnemies = new List<LANRAREL.Rpcdata.EnemyInfo>();

    public override void OnShow()
    {
        base.OnShow();

        UEWorld world = UEGlobal.GetCurWorld();
        UEInstance instConfig = UEGlobal.GetInsanceConf();
        // mMapInfo is reset on every show, so for an instance without a map path UpdateHostMark
        // does nothing instead of using an old mapping.
        InstanceInfo instInfo = world != null && instConfig != null ? instConfig.GetInstanceInfo(world.InstanceID) : null;
        mMapInfo = null;
        if (instInfo != null && !string.IsNullOrEmpty(instInfo.mapPath))
        {
            mMapInfo = new UEMapInfo();
            mMapInfo.init(instInfo.coordinaterLD, instInfo.coordinaterRU, instInfo.coordinaterLU, instInfo.mapWidth, instInfo.mapHeight);
            // The path is kept so OnClose can release the same asset with the same callback.
            mMapPath = instInfo.mapPath;
            UEGlobal.GetUIAsset(mMapPath, OnMapLoaded);
        }

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            UEC2SDlv.GetLineList(host.CID);
        }
        UpdateHostMark();
    }

    public override void OnClose()
    {
        base.OnClose();

        if (!string.IsNullOrEmpty(mMapPath))
        {
            UEUITools.ReleaseAsset(mMapPath, OnMapLoaded);
        }
    }

    protected override void Tick()
    {
        base.Tick();
        UpdateHostMark();
    }

    public void RefreshLine(LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineInfo> linelist)
    {
        mLines.Clear();
        // The loop condition also covers a null list, which gives an empty view.
        for (int i = 0; linelist != null && i < linelist.Count; i++)
        {
            mLines.Add(linelist[i]);
        }

        if (_lineView != null)
        {
            _lineView.Init(mLines.Count, OnLineCellCreate, OnLineCellSelect);
            _lineView.UpdateView(-1);
        }
    }

    public void RefreshEnemy(LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.EnemyInfo> value)
    {
        mEnemies.Clear();
        for (int i = 0; value != null && i < value.Count; i++)
        {
            // Only entries with a non-zero blonline are kept, and the enemy cells index into this
            // filtered list.
            if (value[i].blonline != 0)
            {
                mEnemies.Add(value[i]);
            }
        }

        if (_enemyView != null)
        {
            _enemyView.Init(mEnemies.Count, OnEnemyCellCreate);
            _enemyView.UpdateView(-1);
        }
    }

    private void OnMapLoaded(string path, object asset)
    {
        if (_mapTexture != null && asset != null)
        {
            _mapTexture.mainTexture = asset as Texture;
        }
    }

    private void UpdateHostMark()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (_hostMark == null || mMapInfo == null || host == null)
        {
            return;
        }
        // Converts the host's world position into a local position on the map each time it is
        // called.
        _hostMark.localPosition = mMapInfo.GetPlayerMapPos(host.GetPos());
    }

    private void OnLineCellCreate(DlgGridCell cell, int index)
    {
        UILabel name = cell.GetCellComponent<UILabel>(0);
        if (name != null)
        {
            name.text = mLines[index].name.getString("UNICODE");
        }
    }

    private void OnLineCellSelect(DlgGridCell cell, int index)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        // The panel closes only when ChangeLine returns true; otherwise the line list stays open.
        if (host != null && host.ChangeLine(mLines[index].id))
        {
            Close();
        }
    }

    private void OnEnemyCellCreate(DlgGridCell cell, int index)
    {
        UILabel name = cell.GetCellComponent<UILabel>(0);
        if (name != null)
        {
            name.text = mEnemies[index].name.getString("UNICODE");
        }
    }
}
