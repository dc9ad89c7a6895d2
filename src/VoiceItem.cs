/*
 * Tracks one voice clip attached to a chat message through upload, download and playback, with its
 * state changed by YunvaMan result callbacks and by clicks. A successful upload wraps the returned
 * URL in voice link text and sends it as a chat message to the owner's friend or channel; a
 * successful download stores the local path and queues playback. Clicks act on the current state,
 * retrying failed transfers or starting and stopping playback.
 */
using UnityEngine;
using BelraVex;

public class VoiceItem {

    public enum VoiceState
    {
        NONE,
        NORMAL,
        PRE_UPLOADING,
        UPLOADING,
        UPLOAD_FAIL,
        DOWNLOADING,
        DOWNLOAD_FAIL,
        PLAYING,
        NEW_MSG,             //绿色信封效果
        LAST_FRIEND_CHAT,    //绿电话效果
    };

 
    public string filePath;
    public string url;
    public uint duration;
    public VoiceState state;
    public UECounter playCnt;
    public UECounter downloadCnt;
    public UECounter uploadCnt;

    private ChatMsg owner;

    public VoiceItem(ChatMsg parent)
    {
        owner = parent;
        playCnt = new UECounter();

        downloadCnt = new UECounter();
        // Upload and download counters get a 30000 period; playCnt keeps whatever period a new
        // UECounter has.
        downloadCnt.period = 30000;

        uploadCnt = new UECounter();
        uploadCnt.period = 30000;
    }

    public ChatMsg GetOwner()
    {
        return owner;
    }

    public void UploadCallBack(YunvaMan.ResultData data)
    {
        if (data.isSuccess)
        {
            url = data.url;
            UESpecialLogMan.LogError("UEChatMan.UploadCallBack url=" + data.url);
            state = VoiceState.NORMAL;

            // Without an owner the URL is stored and the state set to NORMAL, but no message is
            // sent.
            if(owner != null)
            {
                UELinkVoice link = (UEEditItemBase.CreateItem(UEEditItemType.Voice)) as UELinkVoice;

                if (link != null)
                {
                    UELogMan.LogMsg("yunva upload callback, url = " + url);
                    link.filePath = url;
                    link.duration = duration;
                    link.CreateContent();

                    string msg = link.GetText();

                    UEChatMan chatMan = UEGlobal.GetChatMan();
                    if (chatMan != null)
                    {
                        // Friend messages go privately to owner.playerID; all others go to the
                        // owner's channel.
                        if (chatMan.IsFriendMsg(owner.playerID, owner))
                        {
                            chatMan.SendPrivateMsg(msg, owner.playerID);
                        }
                        else
                        {
                            chatMan.SendMsg(msg, owner.channel);
                        }
                    }
                }
            }

        }
        else
        {
            state = VoiceItem.VoiceState.UPLOAD_FAIL;
        }
    }

    public void DownloadCallBack(YunvaMan.ResultData data)
    {
        UELogMan.LogError("down load call back , issuccess " + data.isSuccess + " url " + data.url + " file path " + data.filePath);
        if (data.isSuccess)
        {
            state = VoiceItem.VoiceState.NORMAL;
            filePath = data.filePath;
            YunvaMan._instance.AddPlayQueue(this);
        }
        else
        {
            state = VoiceItem.VoiceState.DOWNLOAD_FAIL;
        }
    }

    public void HandleClickVoiceItem()
    {
        // NONE, PRE_UPLOADING, UPLOADING and DOWNLOADING match no case, so clicks in those states
        // only log.
        switch(state)
        {
            //直接下载
            case VoiceState.DOWNLOAD_FAIL:
            case VoiceState.NEW_MSG:
            case VoiceState.LAST_FRIEND_CHAT:
                // New messages, last friend chats and failed downloads fetch the file first;
                // playback follows from DownloadCallBack.
                YunvaMan._instance.DownloadVoice(this);
                break;
            case VoiceState.NORMAL:
                YunvaMan._instance.PlayVoice(this);
                break;
            case VoiceState.PLAYING:
                YunvaMan._instance.StopPlayVoice();
				// State is reset here rather than by a callback, so the next click plays the clip
				// again.
				state = VoiceState.NORMAL;
                break;
            case VoiceState.UPLOAD_FAIL:
                YunvaMan._instance.UploadVoice(this);
                break;
        }
        UELogMan.LogError("click audio cell! state = " + state);
    }
}
