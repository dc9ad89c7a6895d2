/*
 * Holds the single SDKMan component that the client reaches through GetInstance. It is created on
 * first use as an SDKSouthEast on a GameObject that is kept across scene loads. Login sets the
 * login state (success flag, uid, token and time stamp), and Reset clears it; SouthEastLogin,
 * ManagedAuthorize and BindLineAccount each simply call Login. The event methods turn their
 * arguments into a string dictionary and pass it to ChannelSDK.TrackEvent. A purchase happens in
 * two steps: Purchase asks the server for an order id, and DoPurchase pays once that id comes
 * back.
 */
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

/// <summary>
/// The client's side of the channel SDK: sign-in, the store, and the events the channel
/// collects. Channel builds (game id 100 and up) log in through it.
/// </summary>
public class SDKMan : MonoBehaviour
{
    /// <summary>
    /// Set by GetInstance and cleared in OnDestroy when the destroyed component is this one, so the
    /// next GetInstance builds a fresh object.
    /// </summary>
    private static SDKMan mInstance = null;

    public bool isSDKInitOver = false;
    public bool isLoginSuccess = false;
    public bool isLineFirstLogin = false;
    public bool isNeedToReportDownLoadConfirm = false;
    public bool isNeedToReportDownLoadFinish = false;

    public string uid = string.Empty;
    public string token = string.Empty;
    public string TimeStamp = string.Empty;

    // The channel's notice pages, shown after login when there are any.
    public List<string> NoticePage = new List<string>();

    public static SDKMan GetInstance()
    {
        if (mInstance == null)
        {
            GameObject obj = new GameObject("SDKMan");
            GameObject.DontDestroyOnLoad(obj);
            // The instance is always the SDKSouthEast subclass, so callers can cast it to reach
            // the self-channel register and login methods.
            mInstance = obj.AddComponent<PlatformSDK.SDKSouthEast>();
        }

        return mInstance;
    }

    protected virtual void OnDestroy()
    {
        // The identity check stops a stray second SDKMan from clearing the live instance when that
        // stray one is destroyed.
        if (mInstance == this)
            mInstance = null;
    }

    public void InitSDK()
    {
        isSDKInitOver = ChannelSDK.Init();
    }

    public void Login()
    {
        string newUid;
        string newToken;
        // uid, token and TimeStamp change only on success; a failed login keeps the previous
        // values while isLoginSuccess becomes false.
        isLoginSuccess = ChannelSDK.Login(out newUid, out newToken);
        if (isLoginSuccess)
        {
            uid = newUid;
            token = newToken;
            TimeStamp = UETimeUtil.GetTime().ToString();
            isLineFirstLogin = false;
        }
    }

    public bool IsLoginSucced()
    {
        return isLoginSuccess;
    }

    public void SouthEastLogin(SOUTHEAST_LOGIN_TYPE type)
    {
        UELogMan.LogMsg("SouthEastLogin " + type, LoggerFile.LF_DEFAULT);
        Login();
    }

    public void ManagedAuthorize()
    {
        Login();
    }

    public void BindLineAccount()
    {
        Login();
    }

    /// <summary>
    /// Forgets the signed-in account, as when the player goes back to the login screen.
    /// </summary>
    public void Reset()
    {
        isLoginSuccess = false;
        uid = string.Empty;
        token = string.Empty;
        TimeStamp = string.Empty;
    }

    public bool CanShare()
    {
        return isLoginSuccess;
    }

    public string GetChannelID()
    {
        // Returns the fixed string "0" for every build.
        return "0";
    }

    public string GetGameID()
    {
        return ((int)UEPlatform.Platform.GameID).ToString();
    }

    public string GetLoginDeviceToken()
    {
        return UEPlatform.UEPlatformUtil.Get().GetDeviceName();
    }

    public string GetLineProviderType()
    {
        return string.Empty;
    }

    public string GetLineProviderKey()
    {
        return string.Empty;
    }

    public void DataBreakPoint(string name, string info = "")
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        // Each event is sent with a single info key, which is empty when no info is given.
        values.Add("info", info);
        ChannelSDK.TrackEvent(name, values);
    }

    public void AnalyticsTask(string name, Dictionary<string, string> values)
    {
        ChannelSDK.TrackEvent(name, values);
    }

    public void SelectRoleAnalyticsTask()
    {
        ChannelSDK.TrackEvent("select_role", new Dictionary<string, string>());
    }

    public void SendTuneSDKEvent(string name)
    {
        ChannelSDK.TrackEvent(name, new Dictionary<string, string>());
    }

    public void LineSequentialEvent(string name, string sequence)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("sequence", sequence);
        ChannelSDK.TrackEvent(name, values);
    }

    public void LoginRoleInfo(RoleInfoSendType type, long roleId, string roleName, int level, long leagueId,
        string ext1 = "", string ext2 = "")
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("role_id", roleId.ToString());
        values.Add("role_name", roleName);
        values.Add("level", level.ToString());
        values.Add("league_id", leagueId.ToString());
        values.Add("ext1", ext1);
        values.Add("ext2", ext2);
        // The event is named after the enum member; for example, RoleInfoSendType.LOGIN sends an
        // event named LOGIN.
        ChannelSDK.TrackEvent(type.ToString(), values);
    }

    public void ReportServerID(int clusterId, long roleId, string roleName)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("server", clusterId.ToString());
        values.Add("role_id", roleId.ToString());
        values.Add("role_name", roleName);
        ChannelSDK.TrackEvent("server", values);
    }

    /// <summary>
    /// A purchase first asks the game server for an order id; its answer comes back to DoPurchase.
    /// </summary>
    public void Purchase(string playerId, string serverId, string itemId, string itemName, string itemDes,
        string itemPrice, string cashAdd, string moneyName, string priceRate, string curCash, int itemType)
    {
        UELogMan.LogMsg("Purchase " + itemId + " for " + playerId + " on " + serverId, LoggerFile.LF_DEFAULT);
        // Only the uid and item id go to the server here; nothing is paid until DoPurchase
        // receives the returned order id.
        UEC2SDlv.GetLineShopOrderID(uid, itemId);
    }

    public void DoPurchase(string goodsId, string orderId)
    {
        // A refused payment is only logged; the caller gets no result back.
        if (!ChannelSDK.Pay(goodsId, orderId))
        {
            UELogMan.LogMsg("purchase not paid: " + goodsId + " order " + orderId, LoggerFile.LF_DEFAULT);
        }
    }
}
