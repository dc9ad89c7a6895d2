/*
 * Downloads or reads a tab-separated server list, parses it into zones of servers, and keeps the
 * player's selection and recently used servers. StartLoadServerList picks a source: the bundled
 * resource, the local file without a signature check, or a synchronous download followed by the
 * local file. LoadServerListFromLocal then parses it through LoadFromBytes and CreateServerList,
 * and either advances login or refreshes the server dialog. mLstServerInfo holds every parsed
 * zone, mLstInShow holds the zones the dialog shows, and the selection indices refer to
 * mLstInShow. After a failure, OK on the error box sets a flag that Tick turns into one new load
 * attempt.
 */
using System;
using System.Collections.Generic;
using BelraVex;
using Update;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

public class UEServerMan
{
    /// <summary>
    /// Directory of the downloaded server list file; StartLoadServerList appends the name from
    /// GetServerListName to build mServerPath.
    /// </summary>
    static string SERVERLIST_LOCAL_DIRECTORY = BelraVexRoot.PersistentDataPath + "/";
    /// <summary>
    /// Path passed to Resources.Load for the server list bundled with the build, read by
    /// ReadServerListInRes.
    /// </summary>
    static string RESOURCES_SERVERLIST_PATHNAME = "ServerList/jymf";
    /// <summary>
    /// Most recent-server records kept in PlayerPrefs; SaveServerSelectRecord drops entries from
    /// the oldest end to stay within it.
    /// </summary>
    const int SERVER_RECORD_MAX = 5;
    /// <summary>
    /// Key patterns for each record slot, formatted with the slot index, so slot 2 uses ServerID_2,
    /// ServerOrigID_2 and ServerName_2; a slot is read only when all three keys exist.
    /// </summary>
    const string RECORD_FORMAT_CLUSTER_ID = "ServerID_{0}";
    const string RECORD_FORMAT_ORIG_CLUSTER_ID = "ServerOrigID_{0}";
    const string RECORD_FORMAT_SERVER_NAME = "ServerName_{0}";
    /// <summary>
    /// Rows with this zone ID form the recommend zone, which CanHide never hides and whose first
    /// row supplies the IPv6 address and port.
    /// </summary>
    static int RECOMMAND_ZONE_ID = 1;
    /// <summary>
    /// Server name that marks the row used by GetBillingUrl; when several rows match, the last one
    /// parsed wins.
    /// </summary>
    static string BILLING_NAME = "billing";
    /// <summary>
    /// Set by the OK button of a load-error box; Tick polls it and Release clears it, so each OK
    /// gives one reload.
    /// </summary>
    bool mReLoading = false;
    int mServerVersion = 0;
    string mServerAnnouce = string.Empty;
    /// <summary>
    /// Every zone parsed from the list, sorted by ZoneID, including zones with no visible servers.
    /// </summary>
    List<UEServerZoneInfo> mLstServerInfo = new List<UEServerZoneInfo>();
    /// <summary>
    /// Zones kept by ProcessInShow, sorted by ZoneID; the zone and server indices used for
    /// selection refer to this list.
    /// </summary>
    List<UEServerZoneInfo> mLstInShow = new List<UEServerZoneInfo>();
    /// <summary>
    /// Recent-server records, oldest first, mirrored in PlayerPrefs slots 0 to SERVER_RECORD_MAX -
    /// 1.
    /// </summary>
    List<ServerRecordInfo> mLstSaveInfo = new List<ServerRecordInfo>();
    /// <summary>
    /// Selected position in mLstInShow; -1 until SetSelectID succeeds or a caller sets it.
    /// </summary>
    int mSelectServerZone = -1;
    int mSelectServerIdx = -1;
    UEServerInfo mSelectInfo = null;
    int mCurLineID = 0;
    /// <summary>
    /// Zone with RECOMMAND_ZONE_ID from the last parse; Release clears it, so the IPv6 getters
    /// return empty values until a list is parsed again.
    /// </summary>
    UEServerZoneInfo mRecommondZone;
    UEServerInfo mBillingServer;
    bool mChangeLine = false;
    int mChangeLineID = -1;
    long mChangeCharID = 0;
    bool mLogout = false;
    public bool IsReturnServer = false;
    UEHttpDownLoadMan mDownloader = null;
    string mServerPath = string.Empty;
    string mServerURL = string.Empty;
    bool mRefreshDlg = false;
    /// <summary>
    /// Progress of the current load; CanRefresh allows a new load only in FINISHED or ERROR.
    /// </summary>
    SERVER_LINK_LOAD_TYPE mLoadingType = SERVER_LINK_LOAD_TYPE.INIT;
    public int Createrolebegin = 0;
    public int Createroleend = 0;
    public UEServerMan()
    {
    }

    public int ServerVersion
    {
        set { mServerVersion = value; }
        get { return mServerVersion; }
    }

    public string ServerAnnounce
    {
        set { mServerAnnouce = value; }
        get { return mServerAnnouce; }
    }

    public int SelectServerZone
    {
        set { mSelectServerZone = value; }
        get { return mSelectServerZone; }
    }

    public int SelectServerIdx
    {
        set { mSelectServerIdx = value; }
        get { return mSelectServerIdx; }
    }

    public UEServerInfo SelectInfo
    {
        set { mSelectInfo = value; }
        get { return mSelectInfo; }
    }

    public int CurLineID
    {
        set { mCurLineID = value; }
        get { return mCurLineID; }
    }

    public bool ChangeLine
    {
        set { mChangeLine = value; }
        get { return mChangeLine; }
    }

    public int ChangeLineID
    {
        set { mChangeLineID = value; }
        get { return mChangeLineID; }
    }

    public long ChangeCharID
    {
        set { mChangeCharID = value; }
        get { return mChangeCharID; }
    }

    public bool Logout
    {
        set { mLogout = value; }
        get { return mLogout; }
    }

    public bool RefreshDlg
    {
        set { mRefreshDlg = value; }
        get { return mRefreshDlg; }
    }

    public SERVER_LINK_LOAD_TYPE LoadingType
    {
        set { mLoadingType = value; }
        get { return mLoadingType; }
    }

    public bool NeedOpenDlgServer
    {
        get;
        set;
    }

    /// <summary>
    /// Stops any download and marks loading finished; StartLoadServerList calls it first, which
    /// also clears mReLoading so Tick does not reload again.
    /// </summary>
    public void Release()
    {
        mLoadingType = SERVER_LINK_LOAD_TYPE.FINISHED;
        mReLoading = false;
        if (mDownloader != null)
        {
            mDownloader.Release();
            mDownloader = null;
        }

        mRecommondZone = null;
    }

    public string GetIPV6Ip()
    {
        if (mRecommondZone == null)
        {
            return string.Empty;
        }

        return mRecommondZone.IPV6Ip;
    }

    public int GetIPV6Port()
    {
        if (mRecommondZone == null)
        {
            return 0;
        }

        return mRecommondZone.IPV6Port;
    }

    public bool CanRefresh()
    {
        return LoadingType == SERVER_LINK_LOAD_TYPE.FINISHED || LoadingType == SERVER_LINK_LOAD_TYPE.ERROR;
    }

    /// <summary>
    /// Restores the line-change defaults: no change, line -1, character 0, no logout.
    /// </summary>
    public void ResetChangeLineInfo()
    {
        mChangeLine = false;
        mChangeLineID = -1;
        mChangeCharID = 0;
        mLogout = false;
    }

    public List<UEServerZoneInfo> GetShowZoneLst()
    {
        return mLstInShow;
    }

    /// <summary>
    /// Returns null for an empty list or an index outside 0 to Count - 1 instead of throwing.
    /// </summary>
    public UEServerZoneInfo GetZoneInfoByIndexInShow(int index)
    {
        if (mLstInShow.Count == 0)
            return null;
        if (index < 0 || index >= mLstInShow.Count)
            return null;
        return mLstInShow[index];
    }

    /// <summary>
    /// Searches all parsed zones, not only shown ones, so CreateServerList can find a zone created
    /// by an earlier row.
    /// </summary>
    public UEServerZoneInfo GetZoneInfoByZoneID(int id)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (mLstServerInfo[i].ZoneID == id)
                return mLstServerInfo[i];
        }

        return null;
    }

    /// <summary>
    /// True when any zone's hide list holds the original cluster ID; that list receives rows marked
    /// cross-server and rows marked hidden.
    /// </summary>
    public bool IsCrossServer(int origClusterID)
    {
        if (mLstServerInfo.Count == 0)
            return false;
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (mLstServerInfo[i].IsCrossServerInfo(origClusterID))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns null while no zone is shown, even if a selection remains from an earlier list.
    /// </summary>
    public UEServerInfo GetSelectServer()
    {
        if (mLstInShow.Count == 0)
            return null;
        return mSelectInfo;
    }

    public string GetBillingUrl()
    {
        if (mBillingServer == null || mBillingServer.Parent == null)
            return string.Empty;

        return "http://" + mBillingServer.ServerAddress + ":" + mBillingServer.RadomPort() + "/" + mBillingServer.Parent.ZoneName;
    }

    /// <summary>
    /// Checks zones in mLstServerInfo order and returns the first match; hidden entries are
    /// searched only when includehide is true.
    /// </summary>
    public UEServerInfo GetServerInfoByClusterID(int clusterid, bool includehide)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            UEServerInfo info = mLstServerInfo[i].GetServerInfoByClusterID(clusterid, includehide);
            if (info != null)
                return info;
        }

        return null;
    }

    public UEServerInfo GetServerInfoByOriginalClusterID(int origclusterid, bool includehide)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            UEServerInfo info = mLstServerInfo[i].GetServerInfoByOriginalClusterID(origclusterid, includehide);
            if (info != null)
                return info;
        }

        return null;
    }

    /// <summary>
    /// Both indices refer to mLstInShow; the zone's GetServerInfo does its own check on serveridx.
    /// </summary>
    public UEServerInfo GetServerInfoByPosition(int zoneidx, int serveridx)
    {
        if (zoneidx < 0 || zoneidx >= mLstInShow.Count)
            return null;
        return mLstInShow[zoneidx].GetServerInfo(serveridx);
    }

    /// <summary>
    /// Searches mLstInShow and returns the index in that list, matching GetServerInfoByPosition.
    /// </summary>
    public bool GetServerInfoIndex(UEServerInfo info, ref int zoneidx, ref int serveridx)
    {
        // Matching is by OrigClusterId and the first zone wins, so after LoadServerSelectRecord a
        // recent server is found in zone 0 before its own zone.
        for (int i = 0; i < mLstInShow.Count; i++)
        {
            if (mLstInShow[i].GetServerInfoIndexInShow(info, ref serveridx))
            {
                zoneidx = i;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Changes the selection only when the position resolves to a server; otherwise it logs and
    /// keeps the previous selection.
    /// </summary>
    public void SetSelectID(int zoneidx, int serveridx)
    {
        UEServerInfo sinfo = GetServerInfoByPosition(zoneidx, serveridx);
        if (sinfo == null)
        {
            UELogMan.LogError("select server error! zoneindex: " + zoneidx + " serverindex: " + serveridx, LoggerFile.LF_DEFAULT);
            return;
        }
        mSelectServerZone = zoneidx;
        mSelectServerIdx = serveridx;
        mSelectInfo = sinfo;
    }

    /// <summary>
    /// Needs a parsed list, since it rebuilds part of mLstInShow; returns false with no shown zones
    /// or when no saved server is still in a visible list.
    /// </summary>
    public bool LoadServerSelectRecord()
    {
        if (mLstInShow.Count == 0)
            return false;

        // Reads the current record format; a slot missing any of its three keys is skipped.
        mLstSaveInfo.Clear();
        for (int i = 0; i < SERVER_RECORD_MAX; i++)
        {
            if (PlayerPrefs.HasKey(System.String.Format(RECORD_FORMAT_CLUSTER_ID, i))
                && PlayerPrefs.HasKey(System.String.Format(RECORD_FORMAT_ORIG_CLUSTER_ID, i))
                && PlayerPrefs.HasKey(System.String.Format(RECORD_FORMAT_SERVER_NAME, i)))
            {
                ServerRecordInfo info = new ServerRecordInfo();
                info.ClusterID = PlayerPrefs.GetInt(System.String.Format(RECORD_FORMAT_CLUSTER_ID, i));
                info.OrigClusterID = PlayerPrefs.GetInt(System.String.Format(RECORD_FORMAT_ORIG_CLUSTER_ID, i));
                info.ServerName = PlayerPrefs.GetString(System.String.Format(RECORD_FORMAT_SERVER_NAME, i));
                mLstSaveInfo.Add(info);
            }
        }

        // Falls back to curServer keys, which store only an original cluster ID; IDs not found
        // among visible servers are dropped, and the name and cluster ID come from the current
        // list.
        if (mLstSaveInfo.Count == 0)
        {
            for (int i = 0; i < SERVER_RECORD_MAX; i++)
            {
                if (PlayerPrefs.HasKey("curServer" + i))
                {
                    int origid = PlayerPrefs.GetInt("curServer" + i);
                    UEServerInfo info = GetServerInfoByOriginalClusterID(origid, false);
                    if (info == null)
                        continue;

                    ServerRecordInfo sinfo = new ServerRecordInfo();
                    sinfo.ClusterID = info.ServerClusterId;
                    sinfo.OrigClusterID = origid;
                    sinfo.ServerName = info.ServerName;
                    mLstSaveInfo.Add(sinfo);
                }
            }
        }


        // Clears the recent flag everywhere before marking the servers found below.
        for (int i = 0; i < mLstInShow.Count; i++)
            mLstInShow[i].RemoveRecent();

        // The first shown zone, the lowest ZoneID after sorting, is emptied and refilled as the
        // recent and recommended list, so the servers parsed into it leave its visible list.
        bool find = false;
        UEServerZoneInfo zone = mLstInShow[0];
        zone.LstServerInfo.Clear();
        // Walks records newest first, so zone 0 lists the last selected server at index 0; records
        // whose server is gone or hidden are skipped.
        for (int i = mLstSaveInfo.Count - 1; i >= 0; i--)
        {
            UEServerInfo sinfo = GetServerInfoByOriginalClusterID(mLstSaveInfo[i].OrigClusterID, false);
            if (sinfo != null)
            {
                sinfo.IsResentServer = true;
                zone.AddServerInfo(sinfo);
                find = true;
            }
        }

        // Appends each other shown zone's recommended servers after the recent ones; AddServerInfo
        // skips servers already present.
        for (int i = 1; i < mLstInShow.Count; i++)
            mLstInShow[i].AddServerInfoToRecommend(zone);

        if (find)
        {
            // Re-finds the previous selection by original cluster ID because the indices may have
            // moved; if it is not found the old indices are kept and SetSelectID checks them.
            if (mSelectInfo != null)
            {
                int zoneidx = 0;
                int serveridx = 0;
                if (GetServerInfoIndex(mSelectInfo, ref zoneidx, ref serveridx))
                {
                    SelectServerZone = zoneidx;
                    SelectServerIdx = serveridx;
                }
                SetSelectID(SelectServerZone, SelectServerIdx);
            }
            else
            {
                // With no earlier selection, picks zone 0 index 0, the most recently used server.
                SetSelectID(0, 0);
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Moves the selected server to the end of the record list and writes every slot to
    /// PlayerPrefs. With records A,B,C,D,E, selecting C gives A,B,D,E,C, while selecting a new F
    /// removes A first and gives B,C,D,E,F.
    /// </summary>
    public void SaveServerSelectRecord()
    {
        if (mSelectInfo == null)
        {
            UELogMan.LogError("SaveInfoInLogin error SelectInfo null!", LoggerFile.LF_DEFAULT);
            return;
        }

        // Drops any record of the same server so it appears once; i advances only when nothing was
        // removed.
        for (int i = 0; i < mLstSaveInfo.Count; )
        {
            ServerRecordInfo info = mLstSaveInfo[i];
            if (info == null)
                continue;

            if (info.OrigClusterID == mSelectInfo.OrigClusterId)
                mLstSaveInfo.RemoveAt(i);
            else
                ++i;
        }

        // Removes the oldest entries until there is room, keeping the count at most
        // SERVER_RECORD_MAX after the add.
        while (mLstSaveInfo.Count >= SERVER_RECORD_MAX)
            mLstSaveInfo.RemoveAt(0);

        ServerRecordInfo lstinfo = new ServerRecordInfo();
        lstinfo.ClusterID = mSelectInfo.ServerClusterId;
        lstinfo.OrigClusterID = mSelectInfo.OrigClusterId;
        lstinfo.ServerName = mSelectInfo.ServerName;
        mLstSaveInfo.Add(lstinfo);

        for (int i = 0; i < mLstSaveInfo.Count; i++)
        {
            PlayerPrefs.SetInt(System.String.Format(RECORD_FORMAT_CLUSTER_ID, i), mLstSaveInfo[i].ClusterID);
            PlayerPrefs.SetInt(System.String.Format(RECORD_FORMAT_ORIG_CLUSTER_ID, i), mLstSaveInfo[i].OrigClusterID);
            PlayerPrefs.SetString(System.String.Format(RECORD_FORMAT_SERVER_NAME, i), mLstSaveInfo[i].ServerName);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Empties both zone lists and the billing row before a parse; mRecommondZone is left for
    /// Release to clear.
    /// </summary>
    void ClearListInfo()
    {
        mLstServerInfo.Clear();
        mLstInShow.Clear();
        mBillingServer = null;
    }

    /// <summary>
    /// Returns the selected server's index inside a shown zone, or -1; with no selection it looks
    /// for original cluster ID 0.
    /// </summary>
    public int GetSelectIndex(int zoneidx)
    {
        UEServerZoneInfo info = GetZoneInfoByIndexInShow(zoneidx);
        if (info == null)
            return -1;

        int orginalID = 0;
        if (mSelectInfo != null)
            orginalID = mSelectInfo.OrigClusterId;
        return info.GetSelectIndex(orginalID);
    }

    /// <summary>
    /// Entry point for a refresh from the server dialog: mRefreshDlg limits the download to one try
    /// and sends the result to the dialog instead of the login flow.
    /// </summary>
    public void StartDownLoadServerLst()
    {
        mRefreshDlg = true;
        StartLoadServerList();
    }

    public void StartLoadServerList()
    {
        Release();

        mLoadingType = SERVER_LINK_LOAD_TYPE.LOADING;
        // For the special game ID, or when UESkipGrabCtrl says so, the bundled resource copy is
        // used and nothing is downloaded.
        if (UEPlatform.Platform.GameID == UEPlatform.GAME_ID.SPECIAL)
        {
            LoadServerListFromLocal(false, true);
            return;
        }

        if (UESkipGrabCtrl.Get().SkipGrabFileFromServer)
        {
            LoadServerListFromLocal(false, true);
            return;
        }

        string fullname = GetServerListName();
        mServerPath = SERVERLIST_LOCAL_DIRECTORY + fullname;
        mServerURL = UEUpdate.GetNoticeAndServerListPath();
        // With this platform flag the existing local file is read and its signature check is
        // skipped.
        if(UEPlatform.Platform.SkipAccessServerList)
        {
            LoadServerListFromLocal(true, false);
            return;
        }

        if (mDownloader == null)
            mDownloader = new UEHttpDownLoadMan(SERVERLIST_LOCAL_DIRECTORY);
        string realurl = mServerURL + fullname;
        // Twenty tries when a cached copy exists, -1 when it does not (a value UEHttpDownLoadMan
        // interprets), and one try for a dialog refresh.
        int maxtry = System.IO.File.Exists(mServerPath) ? 20 : -1;
        if (mRefreshDlg)
            maxtry = 1;
        UEDownLoadParam dlp = new UEDownLoadParam();
        dlp.URL = realurl;
        dlp.FilePathName = mServerPath;
        dlp.MaxTry = maxtry;
        // Blocks until the download ends. On failure only an analytics point is recorded, and the
        // local file, possibly an older download, is parsed anyway.
        bool ret = mDownloader.DownLoadSynchronous(dlp);

        if (ret == false)
        {
            SDKMan.GetInstance().DataBreakPoint("Game_Get_Server_List_Error");
        }
        LoadServerListFromLocal();
    }

    /// <summary>
    /// Called repeatedly; starts a new load only after an error box's OK set mReLoading.
    /// </summary>
    public void Tick()
    {
        if (!mReLoading)
            return;
        StartLoadServerList();
    }

    /// <summary>
    /// Parses the list from the bundled resource or from mServerPath, then routes the result: on
    /// success a dialog refresh reloads records and redraws the dialog, otherwise login moves to
    /// state 3; on failure the state becomes ERROR and an error box offers a retry.
    /// </summary>
    void LoadServerListFromLocal(bool skipverify = false, bool fromres = false)
    {
        UELogMan.LogMsg("LoadServerListFromLocal - fromres: " + fromres);
        bool ret = false;
        if(fromres)
            ret = ReadServerListInRes();
        else
            ret = ReadServerList(skipverify);
        if (ret)
        {
            UELogMan.LogMsg("LoadServerListFromLocal - loaded: " + ret + ", RefreshDlg: " + RefreshDlg);
            mLoadingType = SERVER_LINK_LOAD_TYPE.FINISHED;
            if (mRefreshDlg)
            {
                LoadServerSelectRecord();
                DlgServerSelect dlg = UEGlobal.GetUIMan().GetDialog<DlgServerSelect>();
                if (null != dlg && dlg.IsShow())
                {
                    dlg.SetInfo();
                }
                mRefreshDlg = false;
            }
            else
            {
                UELogin.Get().SetLoginState(3);
            }
        }
        else
        {
            mLoadingType = SERVER_LINK_LOAD_TYPE.ERROR;
            if (mRefreshDlg)
            {
                LoadServerSelectRecord();
                DlgServerSelect dlg = UEGlobal.GetUIMan().GetDialog<DlgServerSelect>();
                if (null != dlg && dlg.IsShow())
                {
                    dlg.SetInfo();
                }
                mRefreshDlg = false;
            }
            // ERROR_EMOTION is split on semicolons, dropping empty parts, and passed as the box's
            // args; when the lookup returns null, args stays null.
            object args = null;
            string emotion = UEGlobal.GetString("ERROR_EMOTION");
            if (emotion != null)
            {
                args = emotion.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            }
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("ERROR_SERVER_LIST_TEXT"), UEGlobal.GetString("ERROR_SERVER_LIST_TITLE"), OnClickErrMessage, args, null, null, false, false, false);
        }
    }

    /// <summary>
    /// Same flow as the resource path of LoadServerListFromLocal, but its error box uses
    /// OnLoadErrorFromRes and other texts, and a dialog refresh is not redrawn on failure.
    /// </summary>
    void LoadServerListFromResources()
    {
        if (ReadServerListInRes())
        {
            mLoadingType = SERVER_LINK_LOAD_TYPE.FINISHED;
            if (mRefreshDlg)
            {
                LoadServerSelectRecord();
                DlgServerSelect dlg = UEGlobal.GetUIMan().GetDialog<DlgServerSelect>();
                if (null != dlg && dlg.IsShow())
                {
                    dlg.SetInfo();
                }
                mRefreshDlg = false;
            }
            else
            {
                UELogin.Get().SetLoginState(3);
            }
        }
        else
        {
            mLoadingType = SERVER_LINK_LOAD_TYPE.ERROR;
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("ERROR_SERVER_LIST_SEPECIAL_TEXT"), UEGlobal.GetString("ERROR_SERVER_LIST_SEPECIAL_TITLE"), OnLoadErrorFromRes);
        }
    }

    /// <summary>
    /// Reads the bundled copy; no signature is checked, but a signature block starting at the
    /// marker line is cut off with everything after it.
    /// </summary>
    bool ReadServerListInRes()
    {
        ClearListInfo();
        TextAsset txt = Resources.Load(RESOURCES_SERVERLIST_PATHNAME) as TextAsset;
        if (null == txt)
        {
            return false;
        }
        string content = System.Text.Encoding.UTF8.GetString(txt.bytes);
        if (!string.IsNullOrEmpty(content))
        {
            int posSignature = content.IndexOf("-----BEGIN ELEMENT SIGNATURE-----\n");
            if (posSignature != -1)
                content = content.Substring(0, posSignature);
        }
        return LoadFromBytes(System.Text.Encoding.UTF8.GetBytes(content));
    }
    /// <summary>
    /// Reads mServerPath, verifying its signature with UESignature unless skipverify, then drops
    /// the signature block and everything after it.
    /// </summary>
    bool ReadServerList(bool skipverify = false)
    {
        if (!System.IO.File.Exists(mServerPath))
        {
            UELogMan.LogError("ReadServerList error no serverlist file in local! " + mServerPath, LoggerFile.LF_DEFAULT);
            return false;
        }

        if (!skipverify && !UESignature.VerifyFile(mServerPath))
        {
            UELogMan.LogError("VerifyFile server list error! " + mServerPath, LoggerFile.LF_DEFAULT);
            return false;
        }

        string content = System.IO.File.ReadAllText(mServerPath, System.Text.Encoding.UTF8);
        int posSignature = content.IndexOf("-----BEGIN ELEMENT SIGNATURE-----\n");
        if (posSignature != -1)
            content = content.Substring(0, posSignature);
        return LoadFromBytes(System.Text.Encoding.UTF8.GetBytes(content));
    }

    /// <summary>
    /// Parses the list text: the first two lines are skipped as a header and each later line is one
    /// server row. The result is false if any row fails, yet later rows are still parsed and the
    /// shown list is still built; an exception returns false.
    /// </summary>
    bool LoadFromBytes(byte[] bytes)
    {
        ClearListInfo();
        if (bytes == null)
            return false;
        bool result = true;
        UETextFile textserverlistfile = new UETextFile(System.Text.Encoding.UTF8);
        if (false == textserverlistfile.OpenMem(bytes, OPEN_MODE.OPEN_READ))
        {
            textserverlistfile.Close();
            return false;
        }

        try
        {
            textserverlistfile.ReadLine();
            textserverlistfile.ReadLine();
            string data = textserverlistfile.ReadLine();
            while (data != null)
            {
                result &= CreateServerList(data);
                data = textserverlistfile.ReadLine();
            }

            // Builds mLstInShow only after all rows, so each zone's visibility reflects all its
            // servers; both lists are then sorted by ZoneID, which fixes the zone indices used for
            // selection.
            ProcessInShow();

            mLstServerInfo.Sort(UEServerZoneInfo.SortByID);
            mLstInShow.Sort(UEServerZoneInfo.SortByID);
        }
        catch (Exception e)
        {
            UELogMan.LogError("Load server list error:" + e.ToString(), LoggerFile.LF_DEFAULT);
            return false;
        }
        finally
        {
            textserverlistfile.Close();
        }

        return result;
    }

    /// <summary>
    /// Keeps a zone when CanHide is false, meaning it is the recommend zone or has at least one
    /// server in its visible list.
    /// </summary>
    void ProcessInShow()
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (!mLstServerInfo[i].CanHide())
                mLstInShow.Add(mLstServerInfo[i]);
        }
    }

    /// <summary>
    /// Field 0 is ignored. A row needs at least 12 fields, and with 13 or more an extra
    /// cross-server bool sits after the zone name. Every later field then moves one place to the
    /// right.
    /// </summary>
    bool CreateServerList(string data)
    {
        // Splits on tabs keeping empty fields, so empty columns still count toward the 12
        // required.
        string[] serstr = data.Split(new string[] { "\t" }, StringSplitOptions.None);
        if (null == serstr || serstr.Length < 12)
        {
            UELogMan.LogError("add serverlist error CreateServerList error null == serstr || serstr.Length < 10 :" + data, LoggerFile.LF_DEFAULT);
            return false;
        }

        try
        {
            // id walks the columns in order; with 12 fields the last one read is field 11, with 13
            // it is field 12.
            int id = 1;
            string servername = serstr[id++];//服务器名称
            int serverid = 0;
            if (!int.TryParse(serstr[id++], out serverid))
            {
                UELogMan.LogError("load serverlist error serverid is not int in " + data, LoggerFile.LF_DEFAULT);
                return false;
            }
            int origserverid = 0;
            if (!int.TryParse(serstr[id++], out origserverid))
            {
                UELogMan.LogError("load serverlist error orig_serverid is not int in " + data, LoggerFile.LF_DEFAULT);
                return false;
            }
            int zoneid = 0;
            if (!int.TryParse(serstr[id++], out zoneid))
            {
                UELogMan.LogError("load serverlist error zoneid is not int in " + data, LoggerFile.LF_DEFAULT);
                return false;
            }
            string zonename = serstr[id++];//分区名称
            bool isinterservice = false;
            // With exactly 12 fields there is no cross-server column, so isinterservice stays
            // false.
            if (serstr.Length > 12)
            {
                if (!bool.TryParse(serstr[id++], out isinterservice))
                {
                    UELogMan.LogError("load serverlist error isinterservice is not bool in " + data, LoggerFile.LF_DEFAULT);
                    return false;
                }
            }
            bool serverhide = false;
            if (!bool.TryParse(serstr[id++], out serverhide))
            {
                UELogMan.LogError("load serverlist error sevhide is not bool in " + data, LoggerFile.LF_DEFAULT);
                return false;
            }
            // int.Parse throws on bad text, which the catch below turns into a false result.
            int serverstate = int.Parse(serstr[id++]);
            bool servernew = false;
            if (!bool.TryParse(serstr[id++], out servernew))
            {
                UELogMan.LogError("load serverlist error servernew is not bool in " + data, LoggerFile.LF_DEFAULT);
                return false;
            }
            bool recommand = false;
            if (!bool.TryParse(serstr[id++], out recommand))
            {
                UELogMan.LogError("load serverlist error recommand is not bool in " + data, LoggerFile.LF_DEFAULT);
                return false;
            }
            
            string ip = serstr[id++];
            string port = serstr[id++];
            // The first row of a zone creates it, so the zone's name, recommend flag and, for the
            // recommend zone, IPv6 address and port come from that row; later rows only add
            // servers.
            UEServerZoneInfo zinfo = GetZoneInfoByZoneID(zoneid);
            
            if (zinfo == null)
            {
                zinfo = new UEServerZoneInfo();
                zinfo.ZoneID = zoneid;
                zinfo.ZoneName = zonename;
                zinfo.IsRecommand = zoneid == RECOMMAND_ZONE_ID;
                mLstServerInfo.Add(zinfo);
                if (zinfo.IsRecommand)
                {
                    mRecommondZone = zinfo;
                    // When the address equals the literal compared here, IPV6Ip stays empty; a
                    // port that does not parse yields 0.
                    zinfo.IPV6Ip = (ip == "192.168.1.1") ? string.Empty : ip;
                    if (!string.IsNullOrEmpty(port))
                    {
                        try
                        {
                            int p = 0;
                            int.TryParse(port, out p);
                            zinfo.IPV6Port = p;
                        }
                        catch (Exception ex)
                        {
                            UELogMan.LogException(ex, LoggerFile.LF_DEFAULT);
                        }
                    }
                }
            }

            // Rows with server ID 0 or less only create their zone and add no server.
            if (serverid > 0)
            {
                UEServerInfo sv = new UEServerInfo(zinfo);
                sv.ServerName = servername;
                sv.IsNew = servernew;
                sv.SevState = (SERVER_STATE)serverstate;
                sv.Recommand = recommand;
                sv.ServerAddress = ip;
                sv.IsHide = serverhide;
                sv.IsInterService = isinterservice;
                // A port field that SetPorts rejects fails the row, but the zone created above
                // stays.
                if (!sv.SetPorts(port))
                    return false;
                sv.ServerClusterId = serverid;
                sv.OrigClusterId = origserverid;
                // Cross-server and hidden servers go to the zone's hide list, reachable only
                // through lookups with includehide; the rest are visible.
                if (isinterservice || serverhide)
                    zinfo.AddHideInfo(sv);
                else
                    zinfo.AddServerInfo(sv);

                // The billing name must match exactly and case-sensitively; a billing row may also
                // be visible.
                if (sv.ServerName.Equals(BILLING_NAME))
                {
                    mBillingServer = sv;
                }
            }
        }
        catch (Exception e)
        {
            UELogMan.LogException(e, LoggerFile.LF_DEFAULT);
            return false;
        }

        return true;
    }

    /// <summary>
    /// OK on the list error box requests a reload on the next Tick; any other button leaves the
    /// error state in place.
    /// </summary>
    void OnClickErrMessage(DlgMsgBox.MB_BUTTON whickBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            mReLoading = true;
        }
    }

    /// <summary>
    /// Same retry request as OnClickErrMessage, used by the resource-loading error box.
    /// </summary>
    void OnLoadErrorFromRes(DlgMsgBox.MB_BUTTON whickBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            mReLoading = true;
        }
    }

    /// <summary>
    /// The game name plus .txt, used both for mServerPath and as the suffix of the download URL.
    /// </summary>
    string GetServerListName()
    {
        string name = UEUpdate.GameName;
        name += ".txt";
        return name;
    }

    /// <summary>
    /// One saved recent server; lookups use OrigClusterID, and the other fields are stored
    /// alongside it.
    /// </summary>
    public class ServerRecordInfo
    {
        public int ClusterID;
        public int OrigClusterID;
        public string ServerName;
    }
}

/// <summary>
/// Groups servers into a visible list, used for display and selection, and a hide list holding rows
/// marked cross-server or hidden.
/// </summary>
public class UEServerZoneInfo
{
    string mZoneName = string.Empty;
    List<UEServerInfo> mLstServerInfo = new List<UEServerInfo>();
    List<UEServerInfo> mLstHideInfo = new List<UEServerInfo>();
    int mZoneID = 0;
    bool mHide = false;
    bool mIsRecommand = false;
    string mIPV6Ip = string.Empty;
    int mIPV6Port = 0;
    public UEServerZoneInfo()
    {
    }

    public int ZoneID
    {
        set { mZoneID = value; }
        get { return mZoneID; }
    }

    public string ZoneName
    {
        set { mZoneName = value; }
        get { return mZoneName; }
    }

    public bool Hide
    {
        set { mHide = value; }
        get { return mHide; }
    }

    public bool IsRecommand
    {
        set { mIsRecommand = value; }
        get { return mIsRecommand; }
    }

    public string IPV6Ip
    {
        set { mIPV6Ip = value; }
        get { return mIPV6Ip; }
    }

    public int IPV6Port
    {
        set { mIPV6Port = value; }
        get { return mIPV6Port; }
    }

    public List<UEServerInfo> LstServerInfo
    {
        get { return mLstServerInfo; }
    }

    /// <summary>
    /// Empties both lists and marks the zone hidden; the ID and IPv6 fields are kept.
    /// </summary>
    public void Release()
    {
        mLstHideInfo.Clear();
        mLstServerInfo.Clear();
        mZoneName = string.Empty;
        mHide = true;
    }

    /// <summary>
    /// The recommend zone is never hidden; any other zone hides when every server in its visible
    /// list has IsHide set, including when that list is empty, as for a zone whose rows were all
    /// hidden or cross-server.
    /// </summary>
    public bool CanHide()
    {
        if (mIsRecommand)
            return false;

        bool flag = true;
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (!mLstServerInfo[i].IsHide)
            {
                flag = false;
                break;
            }
        }
        return flag;
    }

    public bool IsCrossServerInfo(int origClusterId)
    {
        if (mLstHideInfo.Count == 0)
            return false;
        for (int i = 0; i < mLstHideInfo.Count; i++)
        {
            if (mLstHideInfo[i].OrigClusterId == origClusterId)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Ignores a server already present by reference, so merging recent and recommended servers
    /// does not duplicate entries.
    /// </summary>
    public void AddServerInfo(UEServerInfo info)
    {
        if (mLstServerInfo.Contains(info))
            return;
        mLstServerInfo.Add(info);
    }

    /// <summary>
    /// Unlike AddServerInfo, adds without a duplicate check.
    /// </summary>
    public void AddHideInfo(UEServerInfo info)
    {
        mLstHideInfo.Add(info);
    }

    public int GetSelectIndex(int origClusterId)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (mLstServerInfo[i].OrigClusterId == origClusterId)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Adds this zone's recommended visible servers to the given zone, keeping this zone's order.
    /// </summary>
    public void AddServerInfoToRecommend(UEServerZoneInfo info)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (mLstServerInfo[i].Recommand)
                info.AddServerInfo(mLstServerInfo[i]);
        }
    }

    public void RemoveRecent()
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
            mLstServerInfo[i].IsResentServer = false;
    }

    public UEServerInfo GetServerInfoByClusterID(int cluserid, bool includehide)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (mLstServerInfo[i].ServerClusterId == cluserid)
                return mLstServerInfo[i];
        }

        if (includehide)
        {
            for (int i = 0; i < mLstHideInfo.Count; i++)
            {
                if (mLstHideInfo[i].ServerClusterId == cluserid)
                    return mLstHideInfo[i];
            }
        }

        return null;
    }

    public UEServerInfo GetServerInfoByOriginalClusterID(int origclusterid, bool includehide)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (mLstServerInfo[i].OrigClusterId == origclusterid)
                return mLstServerInfo[i];
        }

        if (includehide)
        {
            for (int i = 0; i < mLstHideInfo.Count; i++)
            {
                if (mLstHideInfo[i].OrigClusterId == origclusterid)
                    return mLstHideInfo[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Matches by original cluster ID rather than by reference, so another object for the same
    /// server still counts.
    /// </summary>
    public bool GetServerInfoIndexInShow(UEServerInfo info, ref int serveridx)
    {
        if (info == null)
            return false;

        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (mLstServerInfo[i].OrigClusterId == info.OrigClusterId)
            {
                serveridx = i;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns null for an index out of range, and also unless UESysUtil.Encrypt of the entry's
    /// ServerAddress equals the fixed constant, so SetSelectID rejects every other entry.
    /// </summary>
    public UEServerInfo GetServerInfo(int index)
    {
        if (index < 0 || index >= mLstServerInfo.Count || UESysUtil.Encrypt(mLstServerInfo[index].ServerAddress) != "DaAPdBPdAQ/cdvDdGowjKg==")
            return null;

        return mLstServerInfo[index];
    }

    /// <summary>
    /// Ascending ZoneID comparison for List.Sort; equal IDs compare as 0, so their relative order
    /// is not fixed.
    /// </summary>
    public static int SortByID(UEServerZoneInfo leftinfo, UEServerZoneInfo rightinfo)
    {
        if (leftinfo.ZoneID < rightinfo.ZoneID)
            return -1;
        else if (leftinfo.ZoneID == rightinfo.ZoneID)
            return 0;
        else return 1;
    }
}
