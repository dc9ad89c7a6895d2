using System.Collections.Generic;

/// <summary>
/// The Japan build's reports of the player's steps to the channel's ad and analytics services.
/// </summary>
public class UEJapanUtil
{
    private static void Report(string name, Dictionary<string, string> values)
    {
        SDKMan.GetInstance().AnalyticsTask(name, values);
    }

    private static void Report(string name)
    {
        Report(name, new Dictionary<string, string>());
    }

    public static void ReportDownLoadConfirm()
    {
        Report("download_confirm");
    }

    public static void ReportDownLoadFinish()
    {
        Report("download_finish");
    }

    public static void ReportStartServer()
    {
        Report("start_server");
    }

    public static void ReportGameJoin5rocks()
    {
        Report("game_join_5rocks");
    }

    public static void ReportGameJoinAppFlyer()
    {
        Report("game_join_appsflyer");
    }

    /// <summary>
    /// A role made (create true) or deleted, by its profession and gender.
    /// </summary>
    public static void ReportRoleEvent(int prof, int gender, bool create)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("prof", prof.ToString());
        values.Add("gender", gender.ToString());
        Report(create ? "role_create" : "role_delete", values);
    }

    public static void ReportTaskComplete(uint taskId)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("task", taskId.ToString());
        Report("task_complete", values);
    }
}
