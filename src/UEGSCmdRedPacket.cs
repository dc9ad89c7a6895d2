/*
 * Handles the game server's replies to sending and grabbing red packets. Each reply becomes an
 * error popup, a change to local red packet state, or a dialog refresh. RegistGSCmdRedPacket binds
 * the two static handlers to command IDs 337 and 338 on a UEGSCmdHandler, which then calls them
 * with incoming commands. Both handlers return 0 on every path and do nothing with a command of
 * the wrong type. The grab handler updates packet records held by the red packet manager, then
 * refreshes whichever world or league red packet dialogs are open.
 */
using BelraVex;
using UnityEngine;

/// <summary>
/// 红包协议
/// </summary>
public class UEGSCmdRedPacket
{
    /// <summary>
    /// Reply to sending a red packet. A non-success retcode only raises the server error popup.
    /// Success opens the send-success dialog and gives it the sent amount and the packet type.
    /// </summary>
    public static int On_GSCmd_SendRedPacekt_RE(UEGSCmd gsCmd)
    {
        UEGSS2CSendRedPacket_Re cmd = gsCmd as UEGSS2CSendRedPacket_Re;
        if (cmd != null)
        {
            LANRAREL.GS_ERROR err = (LANRAREL.GS_ERROR)cmd.retcode;
            if (err != LANRAREL.GS_ERROR.ERR_SUCCESS)
            {
                UEGlobal.NotifyGSError(err, null, false, DlgMsgBox.MB_STYLE.OK);
                return 0;
            }
            UIManager uiMan = UEGlobal.GetUIMan();
            if (uiMan != null)
            {
                DlgRedPacketSendSuccess dlgSuccess = uiMan.OpenDialog<DlgRedPacketSendSuccess>(false);
                dlgSuccess.SetSendAmout(cmd.send_amout, cmd.type);
            }
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Reply to grabbing a red packet. On failure the packet may first be dropped locally before
    /// the error popup. On success the stored packet is marked received with its amount, and a
    /// result dialog is chosen by that amount.
    /// </summary>
    public static int On_GSCmd_ReiceiveRedPacekt_RE(UEGSCmd gsCmd)
    {
        UEGSS2CReceiveRedPacket_Re cmd = gsCmd as UEGSS2CReceiveRedPacket_Re;
        if (cmd != null)
        {
            LANRAREL.GS_ERROR err = (LANRAREL.GS_ERROR)cmd.retcode;
            if (err != LANRAREL.GS_ERROR.ERR_SUCCESS)
            {
                // Expired packets and league-mismatch packets get identical cleanup: the packet is
                // removed from the red packet manager, and any open world or league list dialog is
                // re-run through OnInit. Every error, including these two, still falls through to
                // the popup below.
                if (err == LANRAREL.GS_ERROR.ERR_REDPACKET_EXPIRE)
                {
                    UERedPacketMan redPacketMan = UEGlobal.GetRedPacketMan();
                    redPacketMan.DeleteRedPacket(cmd.packet_id);

                    DlgRedPacketWorld dlgWorld = UEGlobal.GetUIMan().GetDialog<DlgRedPacketWorld>();
                    if (dlgWorld != null)
                    {
                        dlgWorld.OnInit();
                    }

                    DlgRedPacketLeague dlgLeague = UEGlobal.GetUIMan().GetDialog<DlgRedPacketLeague>();
                    if (dlgLeague != null)
                    {
                        dlgLeague.OnInit();
                    }
                }
                else if (err == LANRAREL.GS_ERROR.ERR_REDPACKET_LEAGUE_DIFF)
                {
                    UERedPacketMan redPacketMan = UEGlobal.GetRedPacketMan();
                    redPacketMan.DeleteRedPacket(cmd.packet_id);

                    DlgRedPacketWorld dlgWorld = UEGlobal.GetUIMan().GetDialog<DlgRedPacketWorld>();
                    if (dlgWorld != null)
                    {
                        dlgWorld.OnInit();
                    }

                    DlgRedPacketLeague dlgLeague = UEGlobal.GetUIMan().GetDialog<DlgRedPacketLeague>();
                    if (dlgLeague != null)
                    {
                        dlgLeague.OnInit();
                    }
                }

                UEGlobal.NotifyGSError(err, null, false, DlgMsgBox.MB_STYLE.OK);
                return 0;
            }

            // With no host player, a successful reply is dropped: neither the packet record nor
            // any dialog changes.
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            if (host == null)
            {
                return 0;
            }

            if (UEGlobal.GetRedPacketMan() != null)
            {
                RedPacketInfo packetInfo = UEGlobal.GetRedPacketMan().FindRedPacketByID(cmd.packet_id);
                packetInfo.mHasReceived = true;
                packetInfo.mReceivedAmount = cmd.received_amout;

                //对话框
                if (cmd.received_amout <= 0)
                {
                    UIManager uiMan = UEGlobal.GetUIMan();
                    DlgRedPacketNothing dlgNothing = uiMan.OpenDialog<DlgRedPacketNothing>(false);
                }
                else
                {
                    UIManager uiMan = UEGlobal.GetUIMan();
                    DlgRedPacketGrab dlgGrab = uiMan.OpenDialog<DlgRedPacketGrab>(false);
                    if (dlgGrab != null)
                    {
                        dlgGrab.SetSendAmout(cmd.received_amout);
                    }
                }
            }

            //刷新背包红包
            DlgRedPacketWorld dlgWorld1 = UEGlobal.GetUIMan().GetDialog<DlgRedPacketWorld>();
            // On success the open lists get UpdateView rather than OnInit, because the packet
            // stays in the manager and only its received fields changed.
            if (dlgWorld1 != null)
            {
                dlgWorld1.UpdateView();
            }

            DlgRedPacketLeague dlgLeague1 = UEGlobal.GetUIMan().GetDialog<DlgRedPacketLeague>();
            if (dlgLeague1 != null)
            {
                dlgLeague1.UpdateView();
            }
            return 0;
        }
        return 0;
    }

    public static void RegistGSCmdRedPacket(UEGSCmdHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        handler.RegisterCmdHandler(337, On_GSCmd_SendRedPacekt_RE);
        handler.RegisterCmdHandler(338, On_GSCmd_ReiceiveRedPacekt_RE);
    }
}
