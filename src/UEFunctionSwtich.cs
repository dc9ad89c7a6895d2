/// <summary>
/// The server's feature switches: bit (int)FUNC_TYPE of the mask that Challenge and
/// FunctionSwitchNotify carry.
/// </summary>
public class UEFunctionSwtich
{
    public enum FUNC_TYPE
    {
        FUNC_TIME_CHECK = 0,
        FUNC_OPEN_3DTOUCH,
        FUNC_CASHPAY_DOUBLECHECK,
        FUNC_GSCMD_NO_STATE_CHECK,
        FUNC_GRAB_RANKLIST,
        FUNC_COLORFUAL_CHAT,
        FUNC_BATTLE,
        FUNC_SIMPLIFY_SKEME_1,
        FUNC_SIMPLIFY_SKEME_2,
    }

    private static UEFunctionSwtich msInstance = new UEFunctionSwtich();

    public ulong FuncMask { get; set; }

    public static UEFunctionSwtich Get()
    {
        return msInstance;
    }

    public bool CheckFuncSwitch(FUNC_TYPE type)
    {
        return (FuncMask & (1UL << (int)type)) != 0;
    }
}
