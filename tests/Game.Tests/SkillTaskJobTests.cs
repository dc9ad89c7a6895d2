/*
 * Tests the skill window, bounty tasks, task items and plain tasks by clicking through DlgMain and
 * its menu in PlayerLoop. Each result is checked twice: in the client's dialogs or managers, and
 * in the GSServer's stored role, whose money, skills, tasks and pack must change to match. Helpers
 * open the skill and task windows from the main menu, and WithSkills prepares a level-5 role with
 * skills 2 and 5 at level 1 and a chosen amount of money. The Network collection keeps these tests
 * from running in parallel with the other network tests.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The skill window, tasks and bounty tasks, each driven from DlgMain through the player loop.
    [Collection("Network")]
    public class SkillTaskJobTests
    {
        // DlgMain's menu, then the menu's skill button: the skill window on its active skills.
        private static DlgSkillActive OpenSkills(PlayerLoop loop)
        {
            Play.Click(loop, Play.OpenMainMenu(loop)._skillButton);
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgSkillActive>));
            // The active-skills page is a page of DlgSkillMain, so both have to be shown before
            // the page is returned.
            Assert.True(Play.IsShown<DlgSkillMain>());
            return UIManager.Instance.GetDialog<DlgSkillActive>();
        }

        private static void WithSkills(long money, System.Action<PlayerLoop, GSRole, DlgSkillActive> body)
        {
            Play.InWorld((server, role) =>
            {
                role.level = 5;
                role.money = money;
                role.skills[2] = 1;
                role.skills[5] = 1;
            }, (loop, server, role) =>
            {
                // The host's skills come with his data, after the main dialog.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostUserSkill().GetSkillLevel(2) == 1));
                // The window opens only after the skills arrive, so its cells are built from the
                // host's learned skills.
                body(loop, role, OpenSkills(loop));
            });
        }

        [Fact]
        public void SkillWindow_LearnsAndBatchLearnsForMoney()
        {
            WithSkills(1000, (loop, role, dlg) =>
            {
                // The cost label fills after the window opens: the first learn from level 1 costs
                // 100, which matches the drop from 1000 to 900 checked below.
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, dlg._upgradeCostMoney, "100")));
                // Cell 0 holds skill 2, whose stored level the learns raise to 2 and then 3.
                DlgSkillCell cell = (DlgSkillCell)dlg._gridViewSkill.GetCell(0);
                Play.Click(loop, dlg._upgradeBtn);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, cell._levelLabel, "Lv.2")));
                // The server's role is read directly: 1000 - 100 = 900 money, and skill 2 at level
                // 2.
                Assert.Equal(900, role.money);
                Assert.Equal(2, role.skills[2]);

                // The cell stays selected: the label reads the next level's cost, which a second
                // learn in a row pays.
                Assert.True(Play.Shows(loop, dlg._upgradeCostMoney, "200"));
                Play.Click(loop, dlg._upgradeBtn);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, cell._levelLabel, "Lv.3")));
                // 900 - 200 = 700, the second learn's cost.
                Assert.Equal(700, role.money);
                Assert.Equal(3, role.skills[2]);

                Play.Click(loop, dlg._onkeyUpgradeBtn);
                DlgMsgBox box = UIManager.Instance.GetDialog<DlgMsgBox>();
                // The batch learn asks first; its text names 700 gold, all the money left, and
                // after OK the whole sum is spent and skill 2 reaches level 5.
                Assert.Equal("Upgrading all skills costs 700 gold. Go on?", box._textLabel.text);
                Play.Click(loop, box._okButton);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, cell._levelLabel, "Lv.5")));
                Assert.Equal(0, role.money);
                Assert.Equal(5, role.skills[2]);
            });
        }

        [Fact]
        public void SkillWindow_RefusesALearnWithoutMoney()
        {
            WithSkills(50, (loop, role, dlg) =>
            {
                // With 50 gold, below the 100 the first learn costs, the click must bring up the
                // tip instead of learning.
                Play.Click(loop, dlg._upgradeBtn);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgTipMan>() && Play.Shows(loop, UIManager.Instance.GetDialog<DlgTipMan>()._notifyLabel, "Not enough gold.")));
                // Twenty more frames, whose result is ignored, give any late server answer time to
                // arrive before the unchanged level and money are checked.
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
                // Cell 1 is the skill whose rune is activated; WithSkills gave no money here, and
                // the activation still succeeds.
                Play.Click(loop, dlg._gridViewSkill.GetCell(1));
                Assert.True(dlg._activeRuneBtn.gameObject.activeSelf);
                Play.Click(loop, dlg._activeRuneBtn);
                // The client's rune manager is waited on, and the stored role var "rune.0" is read
                // only once that answer has arrived.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetSkillRuneMan().GetActiveRunePos(1) == 3));
                Assert.Equal(5, role.vars["rune.0"]);

                // The answer refreshes the cells; the rune, selected again, shows its mark.
                Play.Click(loop, dlg._gridViewSkill.GetCell(1));
                Assert.True(dlg.ActiveRuneMarkBtn.gameObject.activeSelf);
                Assert.False(dlg._activeRuneBtn.gameObject.activeSelf);

                // Back on the main screen, the first skill button casts the rune at once.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgSkillMain>().transform.Find(DlgPanel.BACK_BUTTON_NAME));
                DlgButtonSkill button = UIManager.Instance.GetDialog<DlgMainSkill>()._btns[1];
                // The button's shortcut is cast to UEShortcutSkill to read its skill ID, which
                // must be 5, the second skill WithSkills gave the role.
                Assert.True(Play.RunUntil(loop, () => button.IsShow() && ((UEShortcutSkill)button.GetShortcut()).GetSkillID() == 5));
            });
        }

        [Fact]
        public void BountyList_ClaimsRefreshesAndWipesOut()
        {
            Play.InWorld((server, role) =>
            {
                // A bounty done and one to do (given at login); stones to refresh and wipe out.
                role.tasks.Add(101);
                // State 3, quality 5 and target 0 are the store's own values for bounty 101; the
                // cell checks below show how the dialog reads them.
                role.task_data[101] = new GSTask { state = 3, quality = 5, target = 0 };
                // Two of item 5001 sit in pack slot 0: the count reads "1/2" before the refresh
                // and "1/1" after it, and the wipe-out empties the pack.
                role.pack.Add(new GSItem { slot = 0, tid = 5001, count = 2 });
            }, (loop, server, role) =>
            {
                // Both the pack item and task 102, given at login, must reach the client before
                // the activity window opens, or its cells would be built without them.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 0) != null && UEGlobal.GetHostTaskMan().GetActiveTaskByID(102) != null));
                Play.Click(loop, Play.OpenMainMenu(loop)._activityButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgBountyTask>));
                DlgBountyTask dlg = UIManager.Instance.GetDialog<DlgBountyTask>();
                // Cell 0 is the finished bounty 101 and cell 1 the one still to do.
                DlgBountyTaskCell done = dlg._scrollView.GetCell(0).GetComponent<DlgBountyTaskCell>();
                DlgBountyTaskCell todo = dlg._scrollView.GetCell(1).GetComponent<DlgBountyTaskCell>();
                Assert.True(Play.Shows(loop, done._qualityText, "S"));
                Assert.True(Play.Shows(loop, done._targetName, "Wolf Pack"));
                Assert.True(Play.Shows(loop, todo._qualityText, "D"));
                Assert.True(Play.Shows(loop, dlg._requiredCount, "1/2"));
                // The exp a cell promises, as the dump shows it; the hand-ins pay it.
                Func<DlgBountyTaskCell, long> promised = cell => long.Parse(Regex.Match(loop.Execute("dump"), Regex.Escape(Play.PathOf(cell._rewardExp)) + "  label=\"(\\d+)\"").Groups[1].Value);
                int level = role.level;
                // level and exp start from the stored role and collect both promised rewards; the
                // loop further down turns them into the level and remainder that the menu must
                // show.
                long exp = role.exp + promised(done);

                Play.Click(loop, done._getRewardBtn);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, dlg._unfinishedDes, "1 bounties done today.")));
                Assert.Equal(1, done._doneLabel.alpha);
                // The claim pays 50 money to the stored role, and the done label's alpha of 1
                // marks the cell as claimed.
                Assert.Equal(50, role.money);

                Play.Click(loop, dlg._refreshBtn);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, todo._targetName, "Lone Wolf")));
                Assert.True(Play.Shows(loop, todo._qualityText, "C"));
                Assert.True(Play.Shows(loop, dlg._requiredCount, "1/1"));
                // The refreshed cell's promise is read after the refresh, from the cell as it now
                // stands.
                exp += promised(todo);

                Play.Click(loop, todo.WipeoutItemBtn);
                // The wipe-out goes through a confirmation box, fetched right after the click.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMsgBox>()._okButton);
                Assert.True(Play.RunUntil(loop, () => todo._doneLabel.alpha == 1));
                Assert.True(dlg._finishedDesObj.activeSelf);
                Assert.Equal(100, role.money);
                Assert.Empty(role.pack);

                // The menu reads the promised exp past the needs of the levels it passed.
                for (long need = server.Templates.LevelExp(level); need > 0 && exp >= need; need = server.Templates.LevelExp(++level))
                {
                    // For example, 130 exp at level 1 with a need of 100 leaves 30 at level 2; the
                    // loop stops once a need is not above zero or is more than the exp left.
                    exp -= need;
                }
                // The activity window and the main menu are closed by their back buttons, so that
                // OpenMainMenu opens the menu again and its exp label is read from there.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgActivityMain>().transform.Find(DlgPanel.BACK_BUTTON_NAME));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMainMenu>().transform.Find(DlgPanel.BACK_BUTTON_NAME));
                Assert.True(Play.Shows(loop, Play.OpenMainMenu(loop)._expLabel, exp + "/" + server.Templates.LevelExp(level)));
            });
        }

        [Fact]
        public void TaskItem_UsedFromTheBag_GivesItsTask_AndASecondIsRefusedWhileTheTaskIsHeld()
        {
            // Two of item 5101 go in pack slot 0; the first use gives task 202, and the second
            // must be refused while that task is held.
            Play.InWorld((server, role) => role.pack.Add(new GSItem { slot = 0, tid = 5101, count = 2 }), (loop, server, role) =>
            {
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 0) != null));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().BagBtn);
                DlgInventory bag = UIManager.Instance.GetDialog<DlgInventory>();
                Play.Click(loop, bag._tabView.GetCell(2));
                Play.Click(loop, bag._itemView.GetCell(0));
                DlgItemHover hover = UIManager.Instance.GetDialog<DlgItemHover>();
                Assert.True(Play.Shows(loop, hover._nameLabel, "Wolf Hunt Notice"));
                Play.Click(loop, hover._useButton);

                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgTipMan>() && Play.Shows(loop, UIManager.Instance.GetDialog<DlgTipMan>()._notifyLabel, "The task item gave you a task.")));
                // The task is checked on both sides: active in the client's task manager and
                // listed in the stored role's tasks.
                Assert.NotNull(UEGlobal.GetHostTaskMan().GetActiveTaskByID(202));
                Assert.Contains(202u, role.tasks);

                // The second item, its task held, says why it is kept.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 0).Count == 1));
                Play.Click(loop, bag._itemView.GetCell(0));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgItemHover>()._useButton);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, UIManager.Instance.GetDialog<DlgTipMan>()._notifyLabel, "You already have this task.")));
                // A single pack entry shows that the refused item stays in the bag.
                Assert.Single(role.pack);
            });
        }

        private static DlgTaskMain OpenTasks(PlayerLoop loop)
        {
            Play.Click(loop, Play.OpenMainMenu(loop)._taskButton);
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgTaskMain>));
            return UIManager.Instance.GetDialog<DlgTaskMain>();
        }

        [Fact]
        public void Task_TakenTrackedToItsElderAndHandedIn()
        {
            Play.InWorld((loop, server, role) =>
            {
                UEHostTask tasks = UEGlobal.GetHostTaskMan();
                // Task 201 has to be offered to the host, as NotSelf_Acceptable, before the window
                // can list it as one that can be taken.
                Assert.True(Play.RunUntil(loop, () => tasks.GetTaskState(201) == UEHostTask.TaskState.NotSelf_Acceptable));
                DlgTaskMain dlg = OpenTasks(loop);
                DlgGridCell cell = dlg._taskView.GetCell(0);
                // Cells are read through their child labels named Name and State, whose texts
                // change as the task moves on.
                Assert.True(Play.Shows(loop, cell.GetCellComponent<UILabel>("Name"), "Meet the Elder"));
                Assert.True(Play.Shows(loop, cell.GetCellComponent<UILabel>("State"), "Can be taken"));
                Play.Click(loop, cell);
                Play.Click(loop, dlg._acceptButton);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, cell.GetCellComponent<UILabel>("State"), "In progress")));
                Play.Click(loop, dlg.transform.Find(DlgPanel.BACK_BUTTON_NAME));

                // The main task's cell on DlgMain leads the host to the elder.
                DlgMainTaskCell mainCell = (DlgMainTaskCell)UIManager.Instance.GetDialog<DlgMain>().GetDialog<DlgMainTask>()._taskListUI.GetCell(0);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, mainCell._nameLabel, "Meet the Elder")));
                Play.Click(loop, mainCell);
                Vector3 elder = new Vector3(-4, 0, 4);
                // The elder stands at (-4, 0, 4): the host must come within 2 units of it both on
                // the client and in the server's stored x and z, within 3000 frames.
                Assert.True(Play.RunUntil(loop, () => Vector3.Distance(UEGlobal.GetHostPlayer().GetPos(), elder) < 2f && Vector3.Distance(new Vector3(role.x, 0, role.z), elder) < 2f, 3000));

                dlg = OpenTasks(loop);
                Play.Click(loop, dlg._taskView.GetCell(0));
                Play.Click(loop, dlg._deliverButton);
                Assert.True(Play.RunUntil(loop, () => tasks.IsTaskComplete(201)));
                // A handed-in task leaves the list, so the window has no cells, the stored role
                // has 20 money and 201 is among its finished tasks.
                Assert.Equal(0, dlg._taskView.GetCellCount());
                Assert.Equal(20, role.money);
                Assert.Contains(201u, role.finished_tasks);

                // The award's exp moves the exp bar.
                Play.Click(loop, dlg.transform.Find(DlgPanel.BACK_BUTTON_NAME));
                // ExpReads is FightJobTests' helper; 50 exp against level 1's need of 100 reads
                // "50%".
                FightJobTests.ExpReads(loop, "50%", "50/100");
            });
        }

        // A hunt traced from the task window: the host goes for the wolf, and its death counts.
        [Fact]
        public void HuntTask_TracedToTheWolf_CountsItsKillAndIsHandedIn()
        {
            Play.InWorld((server, role) =>
            {
                // Skill 2 at level 1 is the skill whose cooldown the casts below wait on; task 202
                // is held from login.
                role.skills[2] = 1;
                role.tasks.Add(202);
            }, (loop, server, role) =>
            {
                UEHostTask tasks = UEGlobal.GetHostTaskMan();
                List<uint> wolves = new List<uint> { 8001 };
                // The wait lasts until the client knows both the task and a wolf of template 8001;
                // the same call then fetches that wolf.
                Assert.True(Play.RunUntil(loop, () => tasks.GetActiveTaskByID(202) != null && UEGlobal.GetNPCMan().FindNearestNPC(wolves, true, true, false) != null));
                UENPC wolf = UEGlobal.GetNPCMan().FindNearestNPC(wolves, true, true, false);
                DlgTaskMain dlg = OpenTasks(loop);
                Assert.True(Play.Shows(loop, dlg._taskView.GetCell(0).GetCellComponent<UILabel>("Name"), "Wolf Hunt"));
                Play.Click(loop, dlg._taskView.GetCell(0));
                Play.Click(loop, dlg._traceButton);
                // Tracing the hunt makes the wolf the host's selected target, checked by its NID.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPlayer().GetSelTarget() == wolf.NID));

                DlgButtonSkill fireball = UIManager.Instance.GetDialog<DlgMainSkill>()._btns[1];
                int max = 0;
                // At most five casts: each one waits for skill 2's cooldown to reach 0, clicks the
                // button and gives the wolf 60 frames to die, and the loop ends early once it is
                // dead.
                for (int i = 0; i < 5 && !wolf.IsDead(); i++)
                {
                    Play.RunUntil(loop, () => UESkill.GetCoolTime(2, ref max) == 0);
                    Play.Click(loop, fireball);
                    Play.RunUntil(loop, () => wolf.IsDead(), 60);
                }
                // The kill counts only when the task reaches OnSelf_CanGetPrize, which is checked
                // separately from the wolf's death.
                Assert.True(Play.RunUntil(loop, () => tasks.GetTaskState(202) == UEHostTask.TaskState.OnSelf_CanGetPrize));

                dlg = OpenTasks(loop);
                Assert.True(Play.Shows(loop, dlg._taskView.GetCell(0).GetCellComponent<UILabel>("State"), "Done: hand it in"));
                Play.Click(loop, dlg._taskView.GetCell(0));
                Play.Click(loop, dlg._deliverButton);
                Assert.True(Play.RunUntil(loop, () => tasks.IsTaskComplete(202)));
                Assert.Equal(30, role.money);

                // The kill's 30 exp and the award's 80 pass level 1's need of 100: the host's frame
                // shows level 2 and its most HP, the exp bar (kept through the trace) and the menu the
                // 10 left over against level 2's need.
                Play.Click(loop, dlg.transform.Find(DlgPanel.BACK_BUTTON_NAME));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMainMenu>().transform.Find(DlgPanel.BACK_BUTTON_NAME));
                DlgHostPlayer frame = UIManager.Instance.GetDialog<DlgMain>().GetComponentInChildren<DlgHostPlayer>();
                // 30 + 80 = 110 exp; 110 - 100 = 10 left at level 2, whose need is 300, and 10 of
                // 300 shows as "3%".
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, frame._levelLabel, "2") && Play.Shows(loop, frame._hpLabel, "50/175")));
                FightJobTests.ExpReads(loop, "3%", "10/300");
            });
        }
    }
}
