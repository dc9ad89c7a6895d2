using Xunit;

namespace Game.Tests
{
    // The new task notice, the new skill guide, the host's first rename and the cure of a friend,
    // each driven from DlgMain through the player loop.
    [Collection("Network")]
    public class GuideJobTests
    {
        // By the well the stranger's task is offered; the notice's accept button takes it.
        [Fact]
        public void NewTaskNotice_AcceptsTheOfferedTask()
        {
            Play.InWorld((server, role) =>
            {
                // This places the host by the well, where the notice offers the stranger's task,
                // 203.
                role.x = 20;
                role.z = 21;
            }, (loop, server, role) =>
            {
                // This wait gets a longer limit, 1000, than the default.
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgNewTaskNotify>, 1000));
                DlgNewTaskNotify dlg = UIManager.Instance.GetDialog<DlgNewTaskNotify>();
                Assert.True(Play.Shows(loop, dlg._taskLabel, "A Stranger at the Well"));
                Play.Click(loop, dlg._acceptButton);
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostTaskMan().GetActiveTaskByID(203) != null));
                Assert.Contains(203u, role.tasks);
                // Accepting the task also closes the notice.
                Assert.False(Play.IsShown<DlgNewTaskNotify>());
            });
        }
    
        // A new role's rename task brings the rename dialog: a name with a space and a taken name
        // are refused, a random name from the stand-in is drawn and taken.
        [Fact]
        public void FirstRename_TakesARandomNameAndRefusesATakenOne()
        {
            Play.InWorld((server, role) =>
            {
                // A rename_time of 0 brings the rename task and its dialog after login.
                role.rename_time = 0;
                server.Store.NewRole(server.Store.FindAccount("test"), 0, 1, 0).name = "Rowan1";
            }, (loop, server, role) =>
            {
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHostRename>));
                DlgHostRename dlg = UIManager.Instance.GetDialog<DlgHostRename>();
                Play.Type(loop, dlg._nameInput, "Ro wan");
                Play.Click(loop, dlg._okButton);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgTipMan>() && Play.Shows(loop, UIManager.Instance.GetDialog<DlgTipMan>()._notifyLabel, "A name may not hold a space.")));
                Play.Type(loop, dlg._nameInput, "Rowan1");
                Play.Click(loop, dlg._okButton);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgTipMan>() && Play.Shows(loop, UIManager.Instance.GetDialog<DlgTipMan>()._notifyLabel, "This name is taken.")));
                // Both refusals leave the dialog open for another try.
                Assert.True(Play.IsShown<DlgHostRename>());

                // Waits until the game has cached role names, so the random button has one to
                // draw.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetGame().CacheRoleName != null && UEGlobal.GetGame().CacheRoleName.Count > 0));
                Play.Click(loop, dlg._randomButton);
                // The name drawn is read from the loop's dump, which lists the input by its path
                // along with its text.
                Assert.Contains(Play.PathOf(dlg._nameInput) + "  input=\"Rowan2\"", loop.Execute("dump"));
                Play.Click(loop, dlg._okButton);
                Assert.True(Play.RunUntil(loop, () => !Play.IsShown<DlgHostRename>()));
                Assert.Equal("Rowan2", UEGlobal.GetHostPlayer().Name);
                Assert.Equal("Rowan2", role.name);
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostTaskMan().IsTaskComplete(204)));
            });
        }
    
        // A rune unlocked in the skill window brings the new skill guide, whose check button
        // leads back to the skill window.
        [Fact]
        public void NewSkillGuide_LeadsToTheSkillWindow()
        {
            Play.InWorld((server, role) =>
            {
                // This gives the role what the unlock is tested with: level 5, 1000 money, branch
                // 1 and skill 2 learnt.
                role.level = 5;
                role.money = 1000;
                role.branch = 1;
                role.skills[2] = 1;
            }, (loop, server, role) =>
            {
                // The skill window is opened only once the client knows skill 2, from which the
                // rune is unlocked.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostUserSkill().GetSkillLevel(2) == 1));
                Play.Click(loop, Play.OpenMainMenu(loop)._skillButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgSkillActive>));
                DlgSkillActive skills = UIManager.Instance.GetDialog<DlgSkillActive>();
                Play.Click(loop, skills._gridViewSkill.GetCell(1));
                Play.Click(loop, skills._unlockRuneBtn);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgGuidNewSkillCtrl>));
                DlgGuidNewSkill guide = UIManager.Instance.GetDialog<DlgGuidNewSkillCtrl>().GetDialog<DlgGuidNewSkill>();
                Assert.True(Play.Shows(loop, guide._skillName, "Fire Storm"));
                Assert.Equal(1, role.skills[5]);

                // The back button is found by its name under DlgSkillMain. Closing the window
                // first shows that the guide's check button is what reopens it.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgSkillMain>().transform.Find(DlgPanel.BACK_BUTTON_NAME).GetComponent<DlgButton>());
                Assert.False(Play.IsShown<DlgSkillActive>());
                Play.Click(loop, guide._checkBtn);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgSkillActive>));
                Assert.True(Play.IsShown<DlgSkillMain>());
            });
        }
    
        // A teammate lying dying beside the host is cured by him and lives again.
        [Fact]
        public void Cure_RevivesADyingTeammateNearBy()
        {
            // This is filled in by the setup lambda and used by the play lambda, which runs later.
            GSRole friend = null;
            Play.InWorld((server, role) =>
            {
                // A second role on the same account, one step beside the host with 0 HP, is put in
                // a team with him, and he leads it.
                friend = server.Store.NewRole(server.Store.FindAccount("test"), 1, 1, UETimeUtil.GetTime());
                friend.x = role.x + 1;
                friend.z = role.z;
                friend.hp = 0;
                server.Store.teams.Add(new GSTeam { id = 1, leader = role.id, members = { role.id, friend.id } });
            }, (loop, server, role) =>
            {
                using (Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), friend))
                {
                    Assert.True(Play.RunUntil(loop, () => UEGlobal.GetElsePlayer(friend.id) != null));
                    Assert.True(UEGlobal.GetElsePlayer(friend.id).IsDying());
                    Assert.True(Play.RunUntil(loop, () => friend.hp == 150));
                }
            });
        }
    }
}
