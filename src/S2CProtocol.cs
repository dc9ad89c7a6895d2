/// <summary>
/// Protocol ids for blood arena messages; the buff id is 209 and the rest run from 220 to 226.
/// </summary>
public enum S2CProtocol
{
    S2C_Protocol_BloodArena_Buff = 209,
    S2C_Protocol_BloodArena_Start = 220,
    S2C_Protocol_BloodArena_Result = 221,
    S2C_Protocol_BloodArena_Kill = 222,
    S2C_Protocol_BloodArena_PassData = 223,
    S2C_Protocol_BloodPlayerNotLogin = 224,
    S2C_Protocol_BloodArena_Brief_info = 225,
    S2C_Protocol_BloodArena_Buy = 226,
}
