/*
 * Routes server-to-client horcrux command ids 316 to 320 to static handlers once RegistGSCmdHost
 * has been called with a command handler. Each handler casts the incoming command to its concrete
 * type and copies its fields into the UnlockHorInfo entries held by the host horcrux manager or
 * onto a player's HorcruxId. It then refreshes the DlgHorcrux dialog if one is returned, and some
 * handlers also show a notice. Every handler returns 0.
 */
using UnityEngine;

public class UEGSCmdHorcrux
{
    public static int On_GSCmd_Horcrux_Info(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxInfo cmd = (UEGSS2CHorcruxInfo)gsCmd;
        if (cmd.attrs != null)
        {
            UEHostHorcrux hc = UEGlobal.GetHostHorcruxMan();
            if (hc != null)
            {
                for (int i = 0; i < cmd.attrs.Length; i++)
                {
                    // A lookup that finds nothing falls back to UnlockHorcrux, so ids the client
                    // has not seen yet get an entry before their id, stage, stars and breakPro are
                    // copied in.
                    UnlockHorInfo info = hc.GetUnlockHorInfoById(cmd.attrs[i].HorcruxID);
                    if (info == null)
                    {
                        info = hc.UnlockHorcrux(cmd.attrs[i].HorcruxID);
                    }
                    info.HorcruxId = cmd.attrs[i].HorcruxID;
                    info.HorcruxStage = cmd.attrs[i].HorcruxLevel;
                    info.HorcruxStars = cmd.attrs[i].HorcruxStar;
                    info.breakPro = cmd.attrs[i].breakPro;
                }
            }
        }

        // The host's active horcrux id is taken from tid even when attrs is null and no entries
        // were updated.
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player != null)
        {
            player.HorcruxId = cmd.tid;
        }

        return 0;
    }

    public static int On_GSCmd_Horcrux_Unlock_Re(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxUnlockRe cmd = (UEGSS2CHorcruxUnlockRe)gsCmd;

        UEHostHorcrux hc = UEGlobal.GetHostHorcruxMan();
        if (cmd != null && hc != null)
        {
            hc.UnlockHorcrux(cmd.horcruxId);
            DlgHorcrux dlg = UEGlobal.GetUIMan().GetDialog<DlgHorcrux>();
            if (dlg != null)
            {
                dlg.UnlockHorcrux(cmd.horcruxId);
            }
        }
        // The unlock notice is shown even when the cast yields null or the manager is missing, in
        // which case nothing was unlocked.
        UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_UNLOCK"), DlgTipMan.MessageType.SPECIAL, false);
        return 0;
    }

    public static int On_GSCmd_Horcrux_Upgrade(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxUpgrade cmd = (UEGSS2CHorcruxUpgrade)gsCmd;

        UEHostHorcrux hc = UEGlobal.GetHostHorcruxMan();
        if (hc != null)
        {
            // An upgrade changes only the star count. Stage and breakPro keep their earlier
            // values.
            UnlockHorInfo info = hc.GetUnlockHorInfoById(cmd.horcruxId);
            info.HorcruxStars = cmd.horcruxStar;
        }
        DlgHorcrux dlg = UEGlobal.GetUIMan().GetDialog<DlgHorcrux>();
        if (dlg != null)
        {
            dlg.HorcruxUpgradeRe(cmd.horcruxId, cmd.slot);
        }

        return 0;
    }

    public static int On_GSCmd_Horcrux_Break(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxBreak cmd = (UEGSS2CHorcruxBreak)gsCmd;

        UEHostHorcrux hc = UEGlobal.GetHostHorcruxMan();
        if (hc != null)
        {
            // The entry's breakPro, stars and stage are overwritten whatever the result code is,
            // so a failed break still stores the values the server sent.
            UnlockHorInfo info = hc.GetUnlockHorInfoById(cmd.horcruxId);
            info.breakPro = cmd.bless;
            info.HorcruxStars = cmd.horcruxStar;
            info.HorcruxStage = cmd.level;
        }

        // A result of 0 means success, and any other value shows the failure notice.
        bool bSuccessful = cmd.result == 0;

        if (bSuccessful == false)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_BREAK_FAIL"), DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_BREAK_SUC"), DlgTipMan.MessageType.SPECIAL, false);
        }

        DlgHorcrux dlg = UEGlobal.GetUIMan().GetDialog<DlgHorcrux>();
        if (dlg != null)
        {
            dlg.HorcruxBreakRe(cmd.horcruxId, bSuccessful);
        }

        return 0;
    }

    public static int On_GSCmd_Horcrux_Active(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxActiveRe cmd = gsCmd as UEGSS2CHorcruxActiveRe;

        // Stays 0 if the player is not found, and the dialog then receives 0 as the previous id.
        uint oldHorcruxId = 0;
        UEPlayer Actor = UEGlobal.GetPlayer(cmd.playerId, 0u, false);
        if (Actor != null)
        {
            oldHorcruxId = Actor.HorcruxId;
            // An activeType of 1 equips the given horcrux. Any other value clears the id to 0.
            if(cmd.activeType == 1)
            {
                Actor.HorcruxId = cmd.horcruxId;
            }
            else
            {
                Actor.HorcruxId = 0;
            }
        }

        // Only the host's own activation refreshes the dialog, which gets both the previous and
        // the new id.
        if (cmd.playerId == UEGlobal.GetHostPlayerID())
        {
            DlgHorcrux dlg = UEGlobal.GetUIMan().GetDialog<DlgHorcrux>();
            if (dlg != null)
            {
                dlg.ActiveWeaponRe(oldHorcruxId, Actor.HorcruxId);
            }
        }
        return 0;
    }

    public static void RegistGSCmdHost(UEGSCmdHandler handler)
    {
        // A null handler registers nothing, so none of these commands would be dispatched.
        if(handler == null)
            return;

        // horcrux
        handler.RegisterCmdHandler(316, On_GSCmd_Horcrux_Info);
        handler.RegisterCmdHandler(317, On_GSCmd_Horcrux_Unlock_Re);
        handler.RegisterCmdHandler(318, On_GSCmd_Horcrux_Upgrade);
        handler.RegisterCmdHandler(319, On_GSCmd_Horcrux_Break);
        handler.RegisterCmdHandler(320, On_GSCmd_Horcrux_Active);
    }
}
