using BelraVex;

/// <summary>
/// Runs the calls that game code hands over by kind, such as the channel SDK's analytics.
/// </summary>
public class FunctionMan
{
    private static FunctionMan mInstance = null;

    public static FunctionMan GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new FunctionMan();
        }

        return mInstance;
    }

    public void PushFunctions(Function.FunctionType type, Function.CallType call)
    {
        switch (type)
        {
            case Function.FunctionType.FUNCTION_SDK:
                if (call == Function.CallType.SELECT_ROLE_ANALYTICS)
                {
                    SDKMan.GetInstance().SelectRoleAnalyticsTask();
                }
                break;
            default:
                UELogMan.LogError("FunctionMan: unknown function " + type + " " + call, LoggerFile.LF_DEFAULT);
                break;
        }
    }
}
