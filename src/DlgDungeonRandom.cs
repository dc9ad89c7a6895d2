/// <summary>
/// The random dungeon: a mark while the host is signed up for it, and how many random dungeon
/// tasks he has.
/// </summary>
public class DlgDungeonRandom : DlgPanel
{
    public UISprite _registeredSprite;
    public UILabel _taskLabel;

    public override void OnShow()
    {
        base.OnShow();
        RefreshRegisterState();
        RefreshTask();
    }

    public void RefreshRegisterState()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        if (_registeredSprite != null)
        {
            _registeredSprite.gameObject.SetActive(man != null && man.IsHaveRegistType(UETeamPlatformBaseMan.ClientPlatformType.RANDOM_INSTANCE));
        }
    }

    public void RefreshTask()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (_taskLabel != null)
        {
            _taskLabel.text = hostTask != null ? hostTask.GetTaskCountWithSameType(UETaskDef.TaskType.TASK_RANDOM_INST).ToString() : string.Empty;
        }
    }
}
