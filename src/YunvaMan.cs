using System.Collections.Generic;
using BelraVex;
using YunvaIM;

/// <summary>
/// Voice chat through the Yunva voice SDK: uploads recorded clips, downloads received ones and
/// plays them one after another.
/// </summary>
public class YunvaMan
{
    public class ResultData
    {
        public bool isSuccess;
        public string url;
        public string filePath;
    }

    public static YunvaMan _instance = new YunvaMan();

    private Queue<VoiceItem> mPlayQueue = new Queue<VoiceItem>();
    private VoiceItem mPlaying = null;
    private uint mDownloadIndex = 0;
    private uint mRecordIndex = 0;

    /// <summary>
    /// Logs in to the voice service as the role that entered the game.
    /// </summary>
    public void CPLogin(string roleId)
    {
        if (!YunVaImSDK.Instance.Login(roleId))
        {
            UELogMan.LogError("yunva login failed, role " + roleId, LoggerFile.LF_DEFAULT);
        }
    }

    public void StartRecord()
    {
        YunVaImSDK.Instance.RecordStartRequest(BelraVexRoot.PersistentDataPath + "/record_" + (mRecordIndex++) + ".amr");
    }

    /// <summary>
    /// Ends the recording under way: once the chat's cooldown has run out, the host's line shows it
    /// and, uploaded, its link goes to the channel.
    /// </summary>
    public void StopRecord(UENetDef.ChatChannel channel)
    {
        YunVaImSDK.Instance.RecordStopRequest(delegate (bool success, string filePath, uint duration)
        {
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            if (success && host != null && UEGlobal.GetChatMan() != null && UEGlobal.GetChatMan().CheckChatCD())
            {
                UELinkVoice link = new UELinkVoice();
                link.filePath = filePath;
                link.duration = duration;
                link.CreateContent();
                VoiceItem item = UEChatMan.AddChatMessage(link.GetText(), channel, host.CID, host.Name).voiceItem;
                item.filePath = filePath;
                UploadVoice(item);
            }
        });
    }

    public void UploadVoice(VoiceItem item)
    {
        item.state = VoiceItem.VoiceState.UPLOADING;
        YunVaImSDK.Instance.UploadFile(item.filePath, delegate (bool success, string url)
        {
            ResultData data = new ResultData();
            data.isSuccess = success;
            data.url = url;
            data.filePath = item.filePath;
            item.UploadCallBack(data);
        });
    }

    public void DownloadVoice(VoiceItem item)
    {
        item.state = VoiceItem.VoiceState.DOWNLOADING;
        string filePath = BelraVexRoot.PersistentDataPath + "/voice_" + (mDownloadIndex++) + ".amr";
        YunVaImSDK.Instance.DownloadFile(item.url, filePath, delegate (bool success)
        {
            ResultData data = new ResultData();
            data.isSuccess = success;
            data.url = item.url;
            data.filePath = filePath;
            item.DownloadCallBack(data);
        });
    }

    /// <summary>
    /// Plays at once, stopping whatever plays now; queued clips wait.
    /// </summary>
    public void PlayVoice(VoiceItem item)
    {
        StopPlayVoice();
        mPlaying = item;
        item.state = VoiceItem.VoiceState.PLAYING;
        YunVaImSDK.Instance.PlayAudio(item.filePath, delegate (bool success)
        {
            if (mPlaying == item)
            {
                item.state = VoiceItem.VoiceState.NORMAL;
                mPlaying = null;
            }
        });
    }

    public void StopPlayVoice()
    {
        if (mPlaying == null)
            return;

        YunVaImSDK.Instance.StopPlayAudio();
        mPlaying.state = VoiceItem.VoiceState.NORMAL;
        mPlaying = null;
    }

    public void AddPlayQueue(VoiceItem item)
    {
        mPlayQueue.Enqueue(item);
    }

    public void Tick(uint deltime)
    {
        if (mPlaying == null && mPlayQueue.Count > 0)
        {
            PlayVoice(mPlayQueue.Dequeue());
        }
    }
}
