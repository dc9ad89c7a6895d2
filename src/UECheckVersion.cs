using System;
using BelraVex;
using Update;

/// <summary>
/// Asks the version server whether a newer client exists: a different big version is a
/// mandatory update, a different resource version an optional one. The download runs on its own
/// thread and the answer is given from Tick, on the main thread.
/// </summary>
public class UECheckVersion
{
    private const string CHECK_FILE_NAME = "checkversion.txt";

    private UEHttpDownLoadMan mDownloader = null;
    private Action<bool, bool> mCallback = null;
    private string mFilePath = string.Empty;

    // Set when the application comes back to the foreground; the next game start checks then.
    public bool ReturnToFrontDesk { get; set; }

    public void Start(Action<bool, bool> callback)
    {
        Release();

        mCallback = callback;
        string dir = BelraVexRoot.PersistentDataPath + "/";
        mFilePath = dir + CHECK_FILE_NAME;
        mDownloader = new UEHttpDownLoadMan(dir);

        UEDownLoadParam param = new UEDownLoadParam();
        param.URL = UEPlatform.Platform.VersionServerUrl + ":" + UEPlatform.Platform.VersionServerPort + "/" + UEUpdate.VersionName;
        param.FilePathName = mFilePath;
        param.MaxTry = 1;
        param.CallBack = OnDownLoaded;
        mDownloader.DownLoadAsynchronous(param);
    }

    public void Tick()
    {
        if (mDownloader != null)
            mDownloader.Tick();
    }

    public void Release()
    {
        if (mDownloader != null)
        {
            mDownloader.Release();
            mDownloader = null;
        }
        mCallback = null;
    }

    private void OnDownLoaded()
    {
        ReturnToFrontDesk = false;

        AssetVersion local = new AssetVersion();
        AssetVersion remote = new AssetVersion();
        bool needupdate = false;
        bool mandatory = false;
        if (remote.LoadVersionForCheck(mFilePath) && local.LoadVersionForCheck(BelraVexFileUtil.BUNDLE_DIRECTORY + UEUpdate.VersionName))
        {
            mandatory = remote.SepVersion != local.SepVersion;
            needupdate = mandatory || remote.Version != local.Version;
        }

        Action<bool, bool> callback = mCallback;
        mCallback = null;
        if (callback != null)
            callback(needupdate, mandatory);
    }
}
