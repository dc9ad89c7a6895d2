/// <summary>
/// Protocol ids for tower, instance drop, player transform and maze messages. The values are
/// explicit and not contiguous; 191 to 198, 202 and 203 are not used here.
/// </summary>
public enum P2SProtocol
{
    P2S_Protocol_Tower_Request = 188,
    P2S_Protocol_Tower_Layer_Info = 189,
    P2S_Protocol_Buy_Tower_Ticket_Re = 190,
    P2S_Protocol_Instance_Drop_Re = 199,
    P2S_Protocol_PlayerTransform_KillInfo = 200,
    P2S_Protocol_PlayerTransform_PointInfo = 201,
    P2S_Protocol_PlayerTransform_Result = 204,
    P2S_Protocol_PlayerTransform_Start = 205,
    P2S_Protocol_Instance_Maze_Drop_Re = 206,
    P2S_Protocol_Instance_Maze_Nav_Re = 207,
    P2S_Protocol_Instance_Maze_Info_Re = 208,
}
