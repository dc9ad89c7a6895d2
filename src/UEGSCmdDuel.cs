/*
 * Handles the server's duel messages on the client: incoming requests, rejections, the prepare
 * countdown, start, cancel, result and broadcast notices. RegistGSCmdDuel binds each static
 * handler to a command id on a UEGSCmdHandler, and each handler casts the generic command to its
 * own message type. Handlers that need a player's display name first look it up. If the name is
 * unknown, they ask the session for that player's brief info and return 2 instead of the usual 0.
 * Duel progress is kept in each player's DuelInfo, and dialogs, notifications and speech popups
 * show it.
 */
using UnityEngine;

/// <summary>
/// 支持决斗操作
/// </summary>
public class UEGSCmdDuel
{
    /// <summary>
    /// Turns a received request into an invite in the message center. Returns 2 without adding
    /// anything when the requester's name is not yet known, and returns 0 otherwise, even when
    /// there is no message center.
    /// </summary>
    public static int On_GSCmd_DUEL_RECV_REQUEST(UEGSCmd gsCmd)
    {
        UEGSS2CDuelRecvRequest msg = gsCmd as UEGSS2CDuelRecvRequest;

        string name = UEGlobal.GetPlayerName(msg.player_id, false);
        if (string.IsNullOrEmpty(name))
        {
            UEGlobal.GetSession().RequestPlayerBriefInfo(msg.player_id);
            return 2;
        }

        UEMessageCenterMan center = UEGlobal.GetMessageCenter();
        if (null != center)
        {
            // The formatted title serves both as the message text and as the invite's Desc.
            string title = string.Format(UEGlobal.GetString("DUEL_REQUEST_MSG"), name);

            UEMessageCenterMan.InviteInfo data = new UEMessageCenterMan.InviteInfo();
            data.Roleid = msg.player_id;
            data.Name = name;
            data.Desc = title;
            data.time = UETimeUtil.GetTime();
            data.InvType = UEMessageCenterMan.InviteType.DuelInvite;
            // Level and Profession are filled in only when the requester's player object is
            // loaded; otherwise they keep the InviteInfo defaults.
            UEPlayer player = UEGlobal.GetPlayer(msg.player_id, 0u, false);
            if (null != player)
            {
                data.Level = player.Level;
                data.Profession = player.Profession;
            };

            // The invite data is passed along so that DuelInviteCallback receives it back as obj
            // when the player answers.
            center.AddMessage(title, UEMessageCenterMan.MessageType.Invite, DuelInviteCallback, data);
        }

        return 0;
    }

    /// <summary>
    /// Forwards the player's answer b as the duel reply to the inviter's Roleid; an obj that is not
    /// an InviteInfo is ignored.
    /// </summary>
    public static void DuelInviteCallback(bool b, object obj)
    {
        if(null != (obj as UEMessageCenterMan.InviteInfo))
        {
            UEMessageCenterMan.InviteInfo info = obj as UEMessageCenterMan.InviteInfo;

            UEC2SCmd.CmdDuelReply(info.Roleid, b);
        }
    }

    /// <summary>
    /// Shows the refusal as an error-style notification, using the same name check and return 2 as
    /// the request handler.
    /// </summary>
    public static int On_GSCmd_DUEL_REJECT_REQUEST(UEGSCmd gsCmd)
    {
        UEGSS2CDuelRejectRequest msg = gsCmd as UEGSS2CDuelRejectRequest;

        string name = UEGlobal.GetPlayerName(msg.player_id, false);
        if (string.IsNullOrEmpty(name))
        {
            UEGlobal.GetSession().RequestPlayerBriefInfo(msg.player_id);
            return 2;
        }

        string title = string.Format(UEGlobal.GetString("DUEL_REQUEST_REJECTED"), name);
        UEGlobal.ShowNotify(title, DlgTipMan.MessageType.ERROR, false);

        return 0;
    }

    /// <summary>
    /// Puts the host into the prepare state against msg.player_id and scales the delay by 1000, so
    /// a delay of 5 gives a DuelTimeCnt of 5000.
    /// </summary>
    public static int On_GSCmd_DUEL_PREPARE(UEGSCmd gsCmd)
    {
        UEGSS2CDuelPrepare msg = gsCmd as UEGSS2CDuelPrepare;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (null == host)
        {
            return 0;
        }

        host.DuelInfo.DuelState = UEPlayer.DUEL_INFO.DUEL_STATE.STATE_PREPARE;
        host.DuelInfo.DuelTarget = msg.player_id;
        host.DuelInfo.DuelTimeCnt = msg.delay * 1000;

        UEGlobal.GetUIMan().OpenDialog<DlgDuelPrepare>(false);

        return 0;
    }

    /// <summary>
    /// Resets the duel info of the player named in the message, which need not be the host; the
    /// notification is shown only when that player is found.
    /// </summary>
    public static int On_GSCmd_DUEL_CANCEL(UEGSCmd gsCmd)
    {
        UEGSS2CDuelCancel msg = gsCmd as UEGSS2CDuelCancel;

        UEPlayer player = UEGlobal.GetPlayer(msg.player_id, 0u, false);
        if (null == player)
        {
            return 0;
        }

        player.DuelInfo.Reset();

        UEGlobal.ShowNotify(UEGlobal.GetString("DUEL_CANNCELED"), DlgTipMan.MessageType.ERROR, false);

        return 0;
    }

    /// <summary>
    /// Switches the host to the in-duel state. The counter is reset from the config's
    /// player_duel_max_time times 1000, for example 180 gives 180000.
    /// </summary>
    public static int On_GSCmd_DUEL_START(UEGSCmd gsCmd)
    {
        UEGSS2CDuelStart msg = gsCmd as UEGSS2CDuelStart;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (null == host)
        {
            return 0;
        }

        host.DuelInfo.DuelState = UEPlayer.DUEL_INFO.DUEL_STATE.STATE_IN_DUEL;
        host.DuelInfo.DuelTarget = msg.player_id;

        SPECIAL_ID_CONFIG idConfig = UEDataUtil.GetSpecialIDConfig();
        // Without a special-id config, DuelTimeCnt keeps whatever value it had before, such as the
        // prepare countdown.
        if(null != idConfig)
        {
            host.DuelInfo.DuelTimeCnt = idConfig.player_duel_max_time * 1000;
        }
        
        return 0;
    }

    /// <summary>
    /// For other players only the state changes; their target and counter are left untouched.
    /// </summary>
    public static int On_GSCmd_ELSE_DUEL_START(UEGSCmd gsCmd)
    {
        UEGSS2CElseDuelStart msg = gsCmd as UEGSS2CElseDuelStart;

        UEPlayer player = UEGlobal.GetPlayer(msg.player_id, 0u, false);
        if (null == player)
        {
            return 0;
        }

        player.DuelInfo.DuelState = UEPlayer.DUEL_INFO.DUEL_STATE.STATE_IN_DUEL;

        return 0;
    }

    /// <summary>
    /// A result of 1 means player_id_1 won and player_id_2 lost; any other value is treated as a
    /// draw for both.
    /// </summary>
    public static int On_GSCmd_DUEL_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CDuelResult msg = gsCmd as UEGSS2CDuelResult;

        UEPlayer playerOne = UEGlobal.GetPlayer(msg.player_id_1, 0u, false);
        if (null != playerOne)
        {
            playerOne.DuelInfo.Reset();
            if(1 == msg.result)
            {
                // The winner's speech names the loser. If that name is unknown, the handler
                // returns 2 at this point, after player one has been reset, so player two and the
                // result dialog are not handled on this path.
                string name = UEGlobal.GetPlayerName(msg.player_id_2, false);
                if (string.IsNullOrEmpty(name))
                {
                    UEGlobal.GetSession().RequestPlayerBriefInfo(msg.player_id_2);
                    return 2;
                }

                playerOne.PopDuelSpeakInfo(UEPlayer.DUEL_SPEAK_TYPE.DUEL_WIN, name);
            }else
            {
                playerOne.PopDuelSpeakInfo(UEPlayer.DUEL_SPEAK_TYPE.DUEL_DRAW, string.Empty);
            }
        }

        UEPlayer playerTwo = UEGlobal.GetPlayer(msg.player_id_2, 0u, false);
        if (null != playerTwo)
        {
            playerTwo.DuelInfo.Reset();
            if (1 == msg.result)
            {
                playerTwo.PopDuelSpeakInfo(UEPlayer.DUEL_SPEAK_TYPE.DUEL_LOSE, string.Empty);
            }else
            {
                playerTwo.PopDuelSpeakInfo(UEPlayer.DUEL_SPEAK_TYPE.DUEL_DRAW, string.Empty);
            }
        }

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if(null == host)
        {
            return 0;
        }

        // The result dialog opens only when the host is one of the two duelists; win or lose
        // depends on which id the host holds.
        if (host.CID == msg.player_id_1 || host.CID == msg.player_id_2)
        {
            DlgDuelResult dlgResult = UEGlobal.GetUIMan().OpenDialog<DlgDuelResult>(false);
            if (null != dlgResult)
            {
                if (1 == msg.result)
                {
                    if (host.CID == msg.player_id_1)
                    {
                        dlgResult.SetResult(DlgDuelResult.DUEL_RESULT.DUEL_WIN);
                    }
                    else
                    {
                        dlgResult.SetResult(DlgDuelResult.DUEL_RESULT.DUEL_LOSE);
                    }

                }
                else
                {
                    dlgResult.SetResult(DlgDuelResult.DUEL_RESULT.DUEL_DRAW);
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Shows player one's speech about player two for request and accept notices.
    /// </summary>
    public static int On_GSCmd_DUEL_BROADCAST_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CDuelBroadcastInfo msg = gsCmd as UEGSS2CDuelBroadcastInfo;

        UEPlayer playerOne = UEGlobal.GetPlayer(msg.player_id_1, 0u, false);

        // The name lookup happens before the switch, so an unknown name returns 2 for every type,
        // including those that do nothing.
        string name = UEGlobal.GetPlayerName(msg.player_id_2, false);
        if (string.IsNullOrEmpty(name))
        {
            UEGlobal.GetSession().RequestPlayerBriefInfo(msg.player_id_2);
            return 2;
        }

        // REPLY_REJECT, REPLY_TIMEOUT and any type value outside the enum change nothing, and the
        // handler still returns 0.
        switch((UEGSS2CDuelBroadcastInfo.STATE)msg.type)
        {
            case UEGSS2CDuelBroadcastInfo.STATE.REQUEST:
                {
                    if (null != playerOne)
                    {
                        playerOne.PopDuelSpeakInfo(UEPlayer.DUEL_SPEAK_TYPE.DUEL_REQUEST, name);
                    }
                }
                break;

            case UEGSS2CDuelBroadcastInfo.STATE.REPLY_RECV:
                {
                    if (null != playerOne)
                    {
                        playerOne.PopDuelSpeakInfo(UEPlayer.DUEL_SPEAK_TYPE.DUEL_ACCEPT, name);
                    }
                }
                break;

            case UEGSS2CDuelBroadcastInfo.STATE.REPLY_REJECT:
                {
                    
                }
                break;

            case UEGSS2CDuelBroadcastInfo.STATE.REPLY_TIMEOUT:
                {

                }
                break;
        }

        return 0;
    }

    /// <summary>
    /// Binds the eight handlers to the consecutive ids 191 to 198; a null handler leaves nothing
    /// registered.
    /// </summary>
    public static void RegistGSCmdDuel(UEGSCmdHandler handler)
    {
        if (null == handler)
        {
            return;
        }

        handler.RegisterCmdHandler(191, On_GSCmd_DUEL_RECV_REQUEST);
        handler.RegisterCmdHandler(192, On_GSCmd_DUEL_REJECT_REQUEST);
        handler.RegisterCmdHandler(193, On_GSCmd_DUEL_PREPARE);
        handler.RegisterCmdHandler(194, On_GSCmd_DUEL_CANCEL);
        handler.RegisterCmdHandler(195, On_GSCmd_DUEL_START);
        handler.RegisterCmdHandler(196, On_GSCmd_ELSE_DUEL_START);
        handler.RegisterCmdHandler(197, On_GSCmd_DUEL_RESULT);
        handler.RegisterCmdHandler(198, On_GSCmd_DUEL_BROADCAST_INFO);
    }
}
