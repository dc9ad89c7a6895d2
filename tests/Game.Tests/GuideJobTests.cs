using Player;
using Xunit;

namespace Game.Tests
{
    // The new task notice, the new skill guide, the host's first rename and the cure of a friend,
    // each driven from DlgMain through the player loop.
    [Collection("Network")]
    public class GuideJobTests
    {
        private static bool Shows(PlayerLoop loop, UnityEngine.Component comp, string text)
        {
            return loop.Execute("dump").Contains(Play.PathOf(comp) + "  label=\"" + text + "\"\n");
        }

        // By the well the stranger's task is offered; the notice's accept button takes it.
        [Fact]
        public void NewTaskNotice_AcceptsTheOfferedTask()
        {
            Play.WithStandIn((server, role) =>
            {
                role.x = 20;
                role.z = 21;
                PlayerLoop loop = Play.EnterWorld(server);
                try
                {
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgNewTaskNotify>, 1000));
                    DlgNewTaskNotify dlg = UIManager.Instance.GetDialog<DlgNewTaskNotify>();
                    Assert.True(Shows(loop, dlg._taskLabel, "A Stranger at the Well"));
                    Play.Click(loop, dlg._acceptButton);
                    Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostTaskMan().GetActiveTaskByID(203) != null));
                    Assert.Contains(203u, role.tasks);
                    Assert.False(Play.IsShown<DlgNewTaskNotify>());
                }
                finally
                {
                    loop.Execute("quit");
                }
            });
        }
    }
}
