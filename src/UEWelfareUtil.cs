using System;

/// <summary>
/// The dates welfare and tasks count days from: the server's opening and merging (sent with the
/// server time) and the host role's creation.
/// </summary>
public static class UEWelfareUtil
{
    private static DateTime Date(int stamp)
    {
        UEGame game = UEGlobal.GetGame();
        return game != null ? game.GetServDateTime(stamp) : UETimeUtil.MakeTime(stamp, DateTimeKind.Utc);
    }

    public static DateTime GetServerOpenDateTime()
    {
        UEGame game = UEGlobal.GetGame();
        return Date(game == null ? 0 : game.GetServOpenStampTime());
    }

    public static DateTime GetServerMerageDateTime()
    {
        UEGame game = UEGlobal.GetGame();
        return Date(game == null ? 0 : game.GetServerMerageStampTime());
    }

    public static DateTime GetRoleCreateDateTime()
    {
        LANRAREL.Rpcdata.NetRoleInfo info = UELogin.Get() == null ? null : UELogin.Get().GetRoleInfo(UEGlobal.GetHostPlayerID());
        return Date(info == null ? 0 : info.create_time);
    }
}
