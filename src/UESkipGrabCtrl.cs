/*
 * Fetches a small key/value text file, copies its values into this shared instance and into the
 * UEPlatform.Platform settings, and then deletes the local copy. StartLoadSkipGrabFile runs the
 * whole path in order: reset the fields, build the local path and the URL, download synchronously,
 * send each line to SetSkipGrabInfo, then Release. Callers read SkipGrabFileFromServer,
 * IPV6ServerIP and IPV6ServerPort afterwards; any key not found in the file keeps the value
 * ResetInfo gave it.
 */
using System;
using System.IO;
using System.Text;
using BelraVex;
using UEPlatform;
using Update;

/// <summary>
/// 跳转抓单文件管理
/// </summary>
public class UESkipGrabCtrl
{
    private const string SKIP_GRAB_FILE_NAME = "skipgrab";

    //跳转抓单
    private const string SKIP_GRAB = "SKIPGRAB_SIX";

    //目标服务器ip地址
    private const string IPV6_SERVER_IP = "IPV6_SERVER_IP";

    //目标服务器端口
    private const string IPV6_SERVER_PORT = "IPV6_SERVER_PORT";

    //刷新服务器地址
    private const string UPDATE_CDN_URL = "UPDATE_CDN_URL";

    //刷新服务器端口
    private const string UPDATE_CDN_URL_PORT = "UPDATE_CDN_URL_PORT";

    //名单服务器地址
    private const string UPDATE_LB_URL = "UPDATE_LB_URL";

    //名单服务器端口
    private const string UPDATE_LB_URL_PORT = "UPDATE_LB_URL_PORT";

    //渠道文件名
    private const string UPDATE_FILENAME = "UPDATE_FILENAME";

    private UEHttpDownLoadMan mDownloader;
    /// <summary>
    /// Persistent data path plus a trailing slash. It is both the downloader's directory and the
    /// prefix of the local file path, so the file name is appended with no extra separator.
    /// </summary>
    private static string SKIP_GRAB_LOCAL_DIRECTORY = BelraVexRoot.PersistentDataPath + "/";
    public bool SkipGrabFileFromServer { get; set; }
    public string IPV6ServerIP = string.Empty;
    public int IPV6ServerPort = 0;
    private string mServerPath;
    private string mServerURL;

    private static UESkipGrabCtrl mInstance = null;

    /// <summary>
    /// Creates the instance on the first call and returns that same one afterwards.
    /// </summary>
    public static UESkipGrabCtrl Get()
    {
        if (mInstance == null)
        {
            mInstance = new UESkipGrabCtrl();
        }

        return mInstance;
    }

    public void Release()
    {
        if (mDownloader != null)
        {
            mDownloader.Release();
            mDownloader = null;
        }

        FileInfo info = new FileInfo(mServerPath);

        if (info.Exists)
        {
            // Attributes are set to Normal first so that a read-only file can still be deleted.
            info.Attributes = FileAttributes.Normal;
            info.Delete();
        }
    }

    public void StartLoadSkipGrabFile()
    {
        ResetInfo();
        // For this game ID nothing is downloaded: the flag is forced to true, the IPv6 values stay
        // empty and zero, and the Platform settings are left unchanged.
        if (UEPlatform.Platform.GameID == GAME_ID.SPECIAL)
        {
            SkipGrabFileFromServer = true;
            IPV6ServerIP = string.Empty;
            IPV6ServerPort = 0;
            return;
        }
        mServerPath = SKIP_GRAB_LOCAL_DIRECTORY + GetSkipGrabFileName();
        mServerURL = Update.UEUpdate.GetNoticeAndServerListPath();
        if (null == mDownloader)
        {
            mDownloader = new UEHttpDownLoadMan(SKIP_GRAB_LOCAL_DIRECTORY);
        }

        string url = mServerURL + GetSkipGrabFileName();
        UEDownLoadParam param = new UEDownLoadParam();
        param.URL = url;
        param.FilePathName = mServerPath;
        // Only one attempt is made, and the call blocks until it ends, so the parse below reads
        // whatever it wrote.
        param.MaxTry = 1;

        mDownloader.DownLoadSynchronous(param);

        LoadSkipGrabFileInfo();

        // This must come after parsing, because Release deletes the file at mServerPath.
        Release();
    }

    private void LoadSkipGrabFileInfo()
    {
        UEEditTextFile file = new UEEditTextFile(Encoding.UTF8);
        if (file.OpenRead(mServerPath))
        {
            //读取文件里的信息
            string text = file.Reader.ReadToEnd();

            // Splitting on both \n and \r with empty entries removed treats a CRLF pair as a
            // single break, so blank lines never reach SetSkipGrabInfo.
            string[] lines = text.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);

            if (lines == null || lines.Length < 1)
            {
                file.Close();
                return;
            }

            for (int i = 0, count = lines.Length; i < count; ++i)
            {
                SetSkipGrabInfo(lines[i]);
            }

            file.Close();
        }
        else
        {
            file.Close();
        }
    }

    //设置跳转抓单信息
    private bool SetSkipGrabInfo(string line)
    {
        if (string.IsNullOrEmpty(line))
        {
            return false;
        }

        // The count of 2 means only the first separator splits, so any later colons stay in the
        // value. For example, "IPV6_SERVER_PORT:8080" gives key IPV6_SERVER_PORT and value 8080.
        // Keys are matched exactly, with no trimming.
        string[] keyValueLine = line.Split(new string[] { ":", " : " }, 2, StringSplitOptions.RemoveEmptyEntries);
        // A line with no separator, or with nothing after it such as "SKIPGRAB_SIX:", yields one
        // entry and is rejected.
        if (keyValueLine == null || keyValueLine.Length <= 1)
        {
            return false;
        }

        string key = keyValueLine[0];
        switch (key)
        {
            case SKIP_GRAB:
                SkipGrabFileFromServer = UEEditTextFile.ParseValueByStr<bool>(keyValueLine[1]);
                break;
            case IPV6_SERVER_IP:
                IPV6ServerIP = keyValueLine[1];
                break;
            case IPV6_SERVER_PORT:
                IPV6ServerPort = UEEditTextFile.ParseValueByStr<int>(keyValueLine[1]);
                break;
            case UPDATE_CDN_URL:
                // One value sets both update server URLs; the LB keys below likewise set the
                // version and server list entries together.
                UEPlatform.Platform.UpdateServerUrl = keyValueLine[1];
                UEPlatform.Platform.SecondUpdateServerUrl = keyValueLine[1];
                break;
            case UPDATE_CDN_URL_PORT:
                UEPlatform.Platform.UpdateServerPort = keyValueLine[1];
                break;
            case UPDATE_LB_URL:
                UEPlatform.Platform.VersionServerUrl = keyValueLine[1];
                UEPlatform.Platform.ServerListUrl = keyValueLine[1];
                break;
            case UPDATE_LB_URL_PORT:
                UEPlatform.Platform.VersionServerPort = keyValueLine[1];
                UEPlatform.Platform.ServerListPort = keyValueLine[1];
                break;
            case UPDATE_FILENAME:
                UEPlatform.Platform.JYMFFileName = keyValueLine[1];
                break;
            default:
                // Unknown keys are ignored, but the method still returns true.
                break;
        }
        return true;
    }

    /// <summary>
    /// Clears only this object's fields; Platform values set by an earlier parse are kept.
    /// </summary>
    private void ResetInfo()
    {
        SkipGrabFileFromServer = false;
        IPV6ServerIP = string.Empty;
        IPV6ServerPort = 0;
    }

    private string GetSkipGrabFileName()
    {
        return SKIP_GRAB_FILE_NAME + ".txt";
    }
}
