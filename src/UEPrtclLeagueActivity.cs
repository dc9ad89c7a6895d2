/*
 * Routes four league-activity reply protocols from the network layer to client-side managers.
 * RegisterLeagueActivity binds each protocol id to a static callback in the Game handler list.
 * Each callback casts the incoming Protocol to its reply type and forwards the data to the league
 * activity manager, or, for camp-battle configs, to the camp battle manager, both fetched from
 * UEGlobal. Every callback returns 0 and skips the hand-off when the target manager is null.
 */
using UnityEngine;
using LANRAREL;
//-----------------------------------------------------------------------------

/**
 * 协议处理 
 */
public class UEPrtclLeagueActivity
{
    // 注册协议接收的入口 
    //--------------------------------------------------------------------------------
    public static void RegisterLeagueActivity(LANRAREL.ProtocolHandler handler)
    {
        // A null handler leaves all four protocols unregistered, and no error is raised.
        if (handler == null)
        {
            return;
        }

        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_SetLeagueActivity_Re, new LANRAREL.HandlerStub(On_Protocol_SetLeagueActivity_Re, (int)LANRAREL.IO.Manager.HandlerList.Game));
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_GetLeagueActivity_Re, new LANRAREL.HandlerStub(On_Protocol_GetLeagueActivity_Re, (int)LANRAREL.IO.Manager.HandlerList.Game));
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_GetLeagueActivityCfg_Re, new LANRAREL.HandlerStub(On_Protocol_GetLeagueActivityCfg_Re, (int)LANRAREL.IO.Manager.HandlerList.Game));
        handler.RegisterHandler((int)LANRAREL.Protocols.PROTOCOL_GetLeagueWarMapList_Re, new LANRAREL.HandlerStub(On_Protocol_GetLeagueWarMapList_Re, (int)LANRAREL.IO.Manager.HandlerList.Game));
    }

    private static int On_Protocol_SetLeagueActivity_Re(Protocol protocol)
    {
        // The as cast yields null for a mismatched type, and such a reply is ignored. A nonzero
        // retcode is reported through NotifyNetError with false, and a successful reply has no
        // further effect here.
        LANRAREL.SetLeagueActivity_Re _protocol = protocol as LANRAREL.SetLeagueActivity_Re;
        if (_protocol != null)
        {
            NET_ERROR ret = (NET_ERROR)_protocol.retcode;
            if (ret != NET_ERROR.ERR_SUCCESS)
            {
                UEGlobal.NotifyNetError(ret, false);
                return 0;
            }
        }
        return 0;
    }

    private static int On_Protocol_GetLeagueActivity_Re(Protocol protocol)
    {
        LANRAREL.GetLeagueActivity_Re data = protocol as LANRAREL.GetLeagueActivity_Re;
        if (UEGlobal.GetLeagueActivityMan() != null)
        {
            // open_state becomes a bool where any value above 0 means open. Line and map ids are
            // narrowed to int, and the three position components are packed into one Vector3
            // before the hand-off.
            UEGlobal.GetLeagueActivityMan().OnGetLeagueActivityRe((UELeagueActivityMan.LeagueActivityType)data.activity_type, data.open_state > 0, (int)data.line_id, (int)data.map_id, new Vector3(data.pos_x, data.pos_y, data.pos_z));
        }

        return 0;
    }

    private static int On_Protocol_GetLeagueActivityCfg_Re(Protocol protocol)
    {
        LANRAREL.GetLeagueActivityCfg_Re data = protocol as LANRAREL.GetLeagueActivityCfg_Re;
        // The config reply is dispatched by act_type: guard-core configs go to the league activity
        // manager, camp-battle configs go to the camp battle manager, and any other type is
        // dropped.
        if (data.act_type == (uint)UELeagueActivityMan.LeagueActivityType.LAT_GUARDCORE)
        {
            if (UEGlobal.GetLeagueActivityMan() != null)
            {
                UEGlobal.GetLeagueActivityMan().OnGetLeagueActivityConfigRe(data);
            }
        }
        else if (data.act_type == (uint)UELeagueActivityMan.LeagueActivityType.LAT_CAMP_BATTLE)
        {
            if (UEGlobal.GetCampBattleMan() != null)
            {
                UEGlobal.GetCampBattleMan().OnGetLeagueActivityConfigRe(data);
            }
        }

        return 0;
    }

    private static int On_Protocol_GetLeagueWarMapList_Re(Protocol protocol)
    {
        LANRAREL.GetLeagueWarMapList_Re _protocol = protocol as LANRAREL.GetLeagueWarMapList_Re;
        if (UEGlobal.GetLeagueActivityMan() != null)
        {
            // The whole reply object is passed through unchanged, so reading the map list is left
            // to the league activity manager.
            UEGlobal.GetLeagueActivityMan().OnGetLeagueWarMapList_Re(_protocol);
        }
        return 0;
    }
}
