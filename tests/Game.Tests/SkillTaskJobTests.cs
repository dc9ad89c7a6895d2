using Player;
using Xunit;

namespace Game.Tests
{
    // The skill window, tasks and bounty tasks, each driven from DlgMain through the player loop.
    [Collection("Network")]
    public class SkillTaskJobTests
    {
        private static bool Shows(PlayerLoop loop, UnityEngine.Component comp, string text)
        {
            return loop.Execute("dump").Contains(Play.PathOf(comp) + "  label=\"" + text + "\"\n");
        }

        // DlgMain's menu, then the menu's skill button: the skill window on its active skills.
        private static DlgSkillActive OpenSkills(PlayerLoop loop)
        {
            Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>()._openMainButtons);
            Play.Click(loop, UIManager.Instance.GetDialog<DlgMainMenu>()._skillButton);
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgSkillActive>));
            Assert.True(Play.IsShown<DlgSkillMain>());
            return UIManager.Instance.GetDialog<DlgSkillActive>();
        }

        private static void WithSkills(long money, System.Action<PlayerLoop, GSRole, DlgSkillActive> body)
        {
            Play.WithStandIn((server, role) =>
            {
                role.level = 5;
                role.money = money;
                role.skills[2] = 1;
                role.skills[5] = 1;
                PlayerLoop loop = Play.EnterWorld(server);
                try
                {
                    // The host's skills come with his data, after the main dialog.
                    Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostUserSkill().GetSkillLevel(2) == 1));
                    body(loop, role, OpenSkills(loop));
                }
                finally
                {
                    loop.Execute("quit");
                }
            });
        }

        [Fact]
        public void SkillWindow_LearnsAndBatchLearnsForMoney()
        {
            WithSkills(1000, (loop, role, dlg) =>
            {
                Assert.True(Play.RunUntil(loop, () => Shows(loop, dlg._upgradeCostMoney, "100")));
                DlgSkillCell cell = (DlgSkillCell)dlg._gridViewSkill.GetCell(0);
                Play.Click(loop, dlg._upgradeBtn);
                Assert.True(Play.RunUntil(loop, () => Shows(loop, cell._levelLabel, "Lv.2")));
                Assert.Equal(900, role.money);
                Assert.Equal(2, role.skills[2]);

                Play.Click(loop, dlg._onkeyUpgradeBtn);
                DlgMsgBox box = UIManager.Instance.GetDialog<DlgMsgBox>();
                Assert.Equal("Upgrading all skills costs 900 gold. Go on?", box._textLabel.text);
                Play.Click(loop, box._okButton);
                Assert.True(Play.RunUntil(loop, () => Shows(loop, cell._levelLabel, "Lv.5")));
                Assert.Equal(0, role.money);
                Assert.Equal(5, role.skills[2]);
            });
        }

        [Fact]
        public void SkillWindow_RefusesALearnWithoutMoney()
        {
            WithSkills(50, (loop, role, dlg) =>
            {
                Play.Click(loop, dlg._upgradeBtn);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgTipMan>() && Shows(loop, UIManager.Instance.GetDialog<DlgTipMan>()._notifyLabel, "Not enough gold.")));
                Play.RunUntil(loop, () => false, 20);
                Assert.Equal(1, role.skills[2]);
                Assert.Equal(50, role.money);
            });
        }

        [Fact]
        public void SkillWindow_ActivatesALearnedRune()
        {
            WithSkills(0, (loop, role, dlg) =>
            {
                Play.Click(loop, dlg._gridViewSkill.GetCell(1));
                Assert.True(dlg._activeRuneBtn.gameObject.activeSelf);
                Play.Click(loop, dlg._activeRuneBtn);
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetSkillRuneMan().GetActiveRunePos(1) == 3));
                Assert.Equal(5, role.vars["rune.1"]);

                // The answer refreshes the cells; the rune, selected again, shows its mark.
                Play.Click(loop, dlg._gridViewSkill.GetCell(1));
                Assert.True(dlg.ActiveRuneMarkBtn.gameObject.activeSelf);
                Assert.False(dlg._activeRuneBtn.gameObject.activeSelf);
            });
        }
    }
}
