/*
 * Handles team messages from the game server; only the team-status message changes client state,
 * by updating another player's team state and head flag. RegistGSCmdTeam binds three command types
 * and maps TEAM_PLAYER_STATUS to On_GSCmd_Player_In_Team.
 */
using UnityEngine;

using BelraVex;

public class UEGSCmdTeam
{
    public static int On_GSCmd_Player_In_Team(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInTeam recv = gsCmd as UEGSS2CPlayerInTeam;
        UEElsePlayer elsePlayer = UEGlobal.GetElsePlayer(recv.id, 0, false);
        if (elsePlayer != null)
        {
            // Work happens only when the state changes; UpdateHeadTeamFlag is called before
            // TeamState takes the new value.
            if ((int)elsePlayer.TeamState != recv.state)
            {
                elsePlayer.UpdateHeadTeamFlag();
                elsePlayer.TeamState = (UEElsePlayer.ELSEPLAYER_TEAMSTATE)(recv.state);
            }
        }
        return 0;
    }

    public static int On_GSCmd_Team_Pos(UEGSCmd gsCmd)
    {
        UEGSS2CTeammatePos recv = gsCmd as UEGSS2CTeammatePos;
        return 0;
    }

    public static int On_GSCmd_Team_Member_PickUp(UEGSCmd gsCmd)
    {
        UEGSS2CTeamMemberPickup recv = gsCmd as UEGSS2CTeamMemberPickup;

        return 0;
    }

    public static void RegistGSCmdTeam(UEGSCmdHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_TEAM_PLAYER_STATUS, On_GSCmd_Player_In_Team);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_TEAM_POS, On_GSCmd_Team_Pos);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_TEAM_MEMBER_PICKUP, On_GSCmd_Team_Member_PickUp);
    }
}
