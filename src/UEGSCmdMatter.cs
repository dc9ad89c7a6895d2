/*
 * Passes the server's world-object (matter) commands to UEMatterMan and to mine objects. A bulk
 * info list and a single enter-world message both go through MatterEnter; the single one passes
 * true, the list passes false. Pickups go to MatterPickup with the matter and player ids. Mine
 * status updates write straight onto the matching UEMatterMine. RegistGSCmdMatter binds the four
 * ids under PROTOCOL_MAILDATASEND and caches each delegate in its static field.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class UEGSCmdMatter  {

	private static UEGSCmdHandler.GSCmdHandler s_pMatterInfoListHandler;
	private static UEGSCmdHandler.GSCmdHandler s_pMatterEnterWorld;
	private static UEGSCmdHandler.GSCmdHandler s_pMatterPickup;
	private static UEGSCmdHandler.GSCmdHandler mMineStatusHandler;

	public static int On_GSCmd_MATTER_INFO_LIST(UEGSCmd gsCmd)
	{
		UEGSS2CMatterInfoList pCmd = gsCmd as UEGSS2CMatterInfoList;
		
		UEMatterMan world = UEGlobal.GetMatterMan();
		if(world != null)
		{
			// Each entry is entered one by one with the flag false. An empty list changes nothing.
			for(int i = 0; i < pCmd.infoList.Length; ++ i)
				world.MatterEnter(pCmd.infoList[i], false);
			
		}
		return 0;
	}
	
	public static int On_GSCmd_MATTER_ENTER_WORLD(UEGSCmd gsCmd)
	{
		UEGSS2CMatterEnterWorld pCmd = gsCmd as UEGSS2CMatterEnterWorld;
		
		UEMatterMan world = UEGlobal.GetMatterMan();
		if(world != null)
		{
			// The single-entry path differs from the list path only by passing true.
			world.MatterEnter(pCmd.matterInfo, true);		
		}
		return 0;
	}

	public static int On_GSCmd_MATTER_PICKUP(UEGSCmd gsCmd)
	{
		UEGSS2CMatterPickup pCmd = gsCmd as UEGSS2CMatterPickup;
		
		UEMatterMan world = UEGlobal.GetMatterMan();
		if(world != null)
		{
			world.MatterPickup(pCmd.idMatter,pCmd.idPlayer);		
		}
		return 0;
	}
	
    public static int On_GSCmd_MINE_STATUS_NOTIFY(UEGSCmd gsCmd)
    {
        UEGSS2CMineStatusNotify pCmd = gsCmd as UEGSS2CMineStatusNotify;
        
        // Commands for matter that is not found, or that is not a mine, are ignored.
        UEMatter world = UEGlobal.GetMatter(pCmd.mid, 0);
        if(world == null || !world.IsMine())
            return 0;

        // The cast follows the IsMine check; the null test still guards a mine that is not a
        // UEMatterMine.
        UEMatterMine mine = world as UEMatterMine;
        if(mine != null)
        {
            // The raw status is cast to MINE_STATUS, and the gathering player is set from pid in
            // the same update.
            mine.Status           = (UEMatterMine.MINE_STATUS)pCmd.status;
            mine.GatheringPlayer = pCmd.pid;
        }

        return 0;
    }

    public static void RegistGSCmdMatter(UEGSCmdHandler handler)
	{
		if ( handler == null )
			return;

		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MAILDATASEND.MATTER_INFO_LIST,
		                           s_pMatterInfoListHandler != null ? s_pMatterInfoListHandler : s_pMatterInfoListHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_MATTER_INFO_LIST));

		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MAILDATASEND.MATTER_ENTER_WORLD,
		                           s_pMatterEnterWorld != null ? s_pMatterEnterWorld : s_pMatterEnterWorld = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_MATTER_ENTER_WORLD));

		handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MAILDATASEND.MATTER_PICKUP,
		                           s_pMatterPickup != null ? s_pMatterPickup : s_pMatterPickup = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_MATTER_PICKUP));

        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_MAILDATASEND.MINE_STATUS_NOTIFY,
                                   mMineStatusHandler != null ? mMineStatusHandler : mMineStatusHandler = new UEGSCmdHandler.GSCmdHandler(On_GSCmd_MINE_STATUS_NOTIFY));
	}
}
