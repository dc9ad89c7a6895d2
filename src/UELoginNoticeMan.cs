/*
 * Loads the login notice and parses its "key:value" lines into NoticeContent and
 * CanShowLocalVersion, then asks the login dialog to refresh. StartLoadLoginNotice clears the old
 * values and then takes one of three paths. For the SPECIAL game ID it stops. When grabbing from
 * the server is skipped, it parses a bundled text resource. Otherwise it downloads
 * "loginnotice.txt" synchronously into the persistent data directory and reads that file back. The
 * downloader is kept between calls until Release drops it.
 */
using System;
using System.Text;
using System.IO;
using Update;
using UEPlatform;

//登陆公告管理管理器
/// <summary>
/// 登陆公告管理器。用于进入login界面之后，选择之前拉取
/// </summary>
public class UELoginNoticeMan
{
    /// <summary>
    /// Ends with "/" so the notice file name can be appended directly.
    /// </summary>
    private static string NOTICE_LOCAL_DIRECTORY = BelraVex.BelraVexRoot.PersistentDataPath + "/";
    //是否显示本地版本号
    const string LOCAL_NOTICE_SHOW_VERSION = "showlocalversion";
    //显示的公告内容
    const string LOCAL_NOTICE_NOTICE = "localnotice";

    const string NOTICE_FILE_NAME = "loginnotice";
    const string LOAD_SERVERLIST_FROM_LOCAL = "loadserverlistfromlocal";

    private const string RESOURCES_LOGIN_NOTICE_PATHNAME = "ServerList/loginnotice";
	
    UEHttpDownLoadMan mDownloader;
    string mServerPath;
    string mServerURL;


    /// <summary>
    /// 公告内容
    /// </summary>
    public string NoticeContent { get; set; }

    /// <summary>
    /// 是否可以现实本地版本号
    /// </summary>
    public bool CanShowLocalVersion { get; set; }

    /// <summary>
    /// 本地版本号
    /// </summary>
    public string SevVersion { get; set; }

    public UELoginNoticeMan()
    {
      
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Release()
    {
        // A second call finds the field null and does nothing.
        if (mDownloader != null)
        {
            mDownloader.Release();
            mDownloader = null;
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        NoticeContent = string.Empty;
        CanShowLocalVersion = false;
        SevVersion = string.Empty;
    }

    /// <summary>
    /// 开始拉取登陆公告
    /// 阻塞
    /// </summary>
    public void StartLoadLoginNotice() 
    {
        // Clearing first means an early return or a failed read leaves an empty notice and a false
        // flag, not values from an earlier call.
        this.Reset();

        if (UEPlatform.Platform.GameID == UEPlatform.GAME_ID.SPECIAL)
        {
            return;
        }

        if (UESkipGrabCtrl.Get().SkipGrabFileFromServer)
        {
            // This path does not use the downloader or mServerPath, and it does not call
            // ShowNoticeDlg.
            LoadLoginNoticeFromRes();
            return;
        }

        mServerPath = NOTICE_LOCAL_DIRECTORY + this.GetLoginNoticeName();
        mServerURL = UEUpdate.GetNoticeAndServerListPath();
      
        if (mDownloader == null)
        {
            // Created on first use and reused by later calls until Release.
            mDownloader = new UEHttpDownLoadMan(NOTICE_LOCAL_DIRECTORY);
        }

        string serverURL = mServerURL + GetLoginNoticeName();
        string url = UELanguage.Get().GetLocalizeFilePath(serverURL);
        
        BelraVex.UELogMan.LogMsg("Get Notice, url=" + url);        
        
        UEDownLoadParam param = new UEDownLoadParam();
        param.URL = url;
        param.FilePathName = mServerPath;
        // One attempt only. The call blocks, so the download has finished before
        // LoadLoginNoticeData reads mServerPath.
        param.MaxTry = 1;
        mDownloader.DownLoadSynchronous(param);
        LoadLoginNoticeData();
    }	

    /// <summary>
    /// 加载login notice数据
    /// </summary>
    void LoadLoginNoticeData()
    {
        // 页面加载，读取数据
        if (!ReadNotice())
        {
            return;
        }
        //读取成功时，显示欢迎公告榜
        ShowNoticeDlg();
    }
		
    /// <summary>
    /// 公告页面
    /// </summary>
    public void ShowNoticeDlg()
    {
        // With no login dialog open, the parsed values just stay in the properties.
        DlgLogin dlg = UEGlobal.GetUIMan().GetDialog<DlgLogin>();
        if (null == dlg)
        {
            return;
        }
        dlg.SetLocalVersionAndLoginNotice();     
    }

    bool LoadLoginNoticeFromRes()
    {
        var loginNoticeContent = UnityEngine.Resources.Load(RESOURCES_LOGIN_NOTICE_PATHNAME) as UnityEngine.TextAsset;
        if (null == loginNoticeContent)
        {
            return false;
        }

        return LoadLoginNoticeFileInfo(Encoding.UTF8.GetString(loginNoticeContent.bytes));
    }

    /// <summary>
    /// 获取要加载的notice数据
    /// </summary>
    /// <returns></returns>
    bool ReadNotice()
    {
        BelraVex.UETextFile uetextFile = new BelraVex.UETextFile(System.Text.Encoding.UTF8);

        // If the file cannot be opened, the dialog is not refreshed.
        if (uetextFile.OpenRead(mServerPath) == false)
        {
            uetextFile.Close();
            return false;
        }

        System.IO.StreamReader streamReader = uetextFile.Reader;
        bool result = true;
        try
        {
            // The parse result is ignored, so any readable file refreshes the dialog, even one
            // whose lines all fail to parse.
            LoadLoginNoticeFileInfo(streamReader.ReadToEnd());
        }
        catch (System.Exception e)
        {
            BelraVex.UELogMan.LogError("Load login notice error:" + e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
            return false;
        }
        finally 
        {
            uetextFile.Close();
        }

        return result;
    }

    bool LoadLoginNoticeFileInfo(string content)
    {
        if (string.IsNullOrEmpty(content))
        {
            return false;
        }

        // "\n" and "\r" are separate separators and empty entries are dropped. So "a:1\r\nb:2"
        // gives exactly two lines.
        var lines = content.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
        if (null == lines || lines.Length < 1)
        {
            return false;
        }

        var result = true;

        for (var index = 0; index < lines.Length; ++index )
        {
            // The &= does not stop early, so every line is applied. The total is false if any line
            // has no value. Unknown keys still count as true.
            result &= SetLoginNoticeInfo(lines[index]);
        }

        return result;        
    }

    /// <summary>
    /// 设置登录公告数据
    /// </summary>
    /// <param name="line">单行公告内容</param>
    bool SetLoginNoticeInfo(string line)
    {
        if (string.IsNullOrEmpty(line))
        {
            return false;
        }

        var str = line;
        // Splits at the first colon only, so a colon inside the value is kept: "localnotice:Open at
        // 10:00" stores "Open at 10:00". A line with no colon, or with nothing after it, returns
        // false.
        string[] buffer = str.Split(new string[]{ ":", " : " }, 2, StringSplitOptions.RemoveEmptyEntries);

        //Array size < 2
        if (null == buffer || buffer.Length <= 1)
        {
            return false;
        }

        // The key must match exactly, with no trimming. "localnotice : x" splits at " : " into
        // "localnotice" and "x". In "localnotice :x" the key keeps its trailing space, so it
        // matches no case and is ignored.
        string typeStr = buffer[0];
        switch (typeStr)
        {
            case LOCAL_NOTICE_SHOW_VERSION:  // 是否显示本地版本号
                CanShowLocalVersion = UEEditTextFile.ParseValueByStr<bool>(buffer[1]);
                break;
            case LOCAL_NOTICE_NOTICE:
                NoticeContent = buffer[1];
                break;
            default:
                break;
        }
        return true;
    }

    //下载结束后
    void SetNoticeState()
    {
        // Drops the downloader before switching the login flow to server selection.
        Release();
        UELogin.Get().SetLoginState(UELogin.LOGIN_STATE.LS_LOGIN_SELECT);
    }

    /// <summary>
    /// 获取notice名称
    /// </summary>
    /// <returns></returns>
    string GetLoginNoticeName() 
    {
        // Gives "loginnotice.txt", which serves as both the local file name and the last part of
        // the URL.
        string noticeName = NOTICE_FILE_NAME;
        string suffix = ".txt";
        noticeName += suffix;
        return noticeName;
    }

    /// <summary>
    /// 获取本地版本号
    /// </summary>
    public string GetVersionFromLocal(bool onlyVersionStr=false)
    {
        AssetVersion version = new AssetVersion();
        string sVersionStr = string.Empty;
        // SevVersion changes only when the version file loads. Otherwise the method returns the
        // previous SevVersion, which is empty after Reset, or "" when onlyVersionStr is set.
        if (version.LoadVersionForCheck(BelraVex.BelraVexFileUtil.BUNDLE_DIRECTORY + UEUpdate.VersionName))
        {
            // For example, SepVersion 1 and Version 23 give "1.23", which is then placed into the
            // localized LOCAL_VERSION format.
            sVersionStr = version.SepVersion + "." + version.Version;
            SevVersion = string.Format(UEGlobal.GetString("LOCAL_VERSION"), sVersionStr);
        }
        if (onlyVersionStr) return sVersionStr;
        return SevVersion;
    }
}
