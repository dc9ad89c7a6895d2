using LANRAREL;
using System.Linq;
using Player;
using Xunit;

namespace Game.Tests
{
    // The instance jobs (dungeons, arena, camp, rankings, servants, mounts, duel, hug), each from the
    // main screen through the player loop and the stand-in.
    [Collection("Network")]
    public class InstanceJobTests
    {
        /// <summary>
        /// Opens the main menu, clicks the button the selector picks from it, and waits until
        /// dialog T shows before returning it; RunUntil's failure fails the test here rather than
        /// in the caller.
        /// </summary>
        private static T Menu<T>(PlayerLoop loop, System.Func<DlgMainMenu, DlgButton> button) where T : DlgPanel
        {
            Play.Click(loop, button(Play.OpenMainMenu(loop)));
            Assert.True(Play.RunUntil(loop, Play.IsShown<T>));
            return UIManager.Instance.GetDialog<T>();
        }

        /// <summary>
        /// Waits for a message box and confirms it; used after exit, reset and hug release buttons,
        /// whose actions go ahead only past that box.
        /// </summary>
        private static void Ok(PlayerLoop loop)
        {
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMsgBox>));
            Play.Click(loop, UIManager.Instance.GetDialog<DlgMsgBox>()._okButton);
        }

        // Signs up for the dungeon of the list's cell and accepts its match from the main screen's
        // button: in once its world is loaded.
        private static DlgTeamMatch SignUpAndMatch(PlayerLoop loop, int cell)
        {
            // Cell picks the dungeon from the list: 0 is Dragon Lair (Hard) and 1 Spider Cave
            // (Hard), as the dump checks show.
            DlgDungeon dungeon = Menu<DlgDungeon>(loop, m => m._dungeonButton);
            Play.Click(loop, dungeon._dungeonView.GetCellList()[cell]);
            Play.Click(loop, dungeon._registerButton);
            DlgMain main = UIManager.Instance.GetDialog<DlgMain>();
            Assert.True(Play.RunUntil(loop, () => UEGlobal.GetTeamDungeonMan().MatchOkInfo != null && main.TeamMatchBtn.IsShow()));
            Play.Click(loop, main.TeamMatchBtn);
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgTeamMatch>));
            return UIManager.Instance.GetDialog<DlgTeamMatch>();
        }

        /// <summary>
        /// The host is in the given instance only when its world has finished loading and the
        /// loading screen is gone; the tests use 1 for the starting world, 2 and 5 for the dungeons
        /// and 3 for the arena.
        /// </summary>
        private static bool InWorldLoaded(int instance)
        {
            return UEGlobal.GetCurWorld() != null && UEGlobal.GetCurWorld().InstanceID == instance && UEGlobal.GetCurWorld().WorldLoaded
                && !Play.IsShown<DlgLoading>();
        }

        private static void EnterArena(PlayerLoop loop)
        {
            // From the arena main window to the 3v3 window, then sign up and accept the match.
            Play.Click(loop, Menu<DlgArenaMain>(loop, m => m._arenaButton)._arena3V3Button);
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgArena3V3>));
            Play.Click(loop, UIManager.Instance.GetDialog<DlgArena3V3>()._registerButton);
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgArena3V3Match>));
            Play.Click(loop, UIManager.Instance.GetDialog<DlgArena3V3Match>()._acceptButton);
            // The arena counts down to its fight once the host is in.
            Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgArena3V3Start>() && Play.Shows(loop, UIManager.Instance.GetDialog<DlgArena3V3Start>()._countDownLabel, "5"), 3000));
            // The count-down is waited for first, then the arena's world must finish loading as
            // instance 3.
            Assert.True(Play.RunUntil(loop, () => InWorldLoaded(3), 3000));
        }

        [Fact]
        public void Timers_TheDungeonsAndTheArenasCountDown()
        {
            Play.InWorld((loop, server, role) =>
            {
                // Cell 0 is signed up and matched, and its accept sends the host into instance 2.
                Play.Click(loop, SignUpAndMatch(loop, 0)._acceptButton);
                // The exit button becoming active is the sign that the instance time dialog is
                // ready to be read.
                Assert.True(Play.RunUntil(loop, () => InWorldLoaded(2) && UIManager.Instance.GetDialog<DlgInstanceTime>() != null
                    && UIManager.Instance.GetDialog<DlgInstanceTime>()._exitInstanceBtn.gameObject.activeInHierarchy, 3000));
                DlgInstanceTime time = UIManager.Instance.GetDialog<DlgInstanceTime>();
                // The game's frames of a fifth of a second each: the dungeon's 10 minutes, then its
                // 5-minute grade, count down.
                loop.FrameTime = 0.2f;
                // At 0.2 s a frame, 09:50 means ten seconds of the 10 minutes have run, about 50
                // frames; the grade's 5 minutes must read 04:50 at the same moment.
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, time._timeLabel, "09:50")));
                Assert.True(Play.Shows(loop, time._starvalue[0], "04:50"));
                Play.Click(loop, time._exitInstanceBtn);
                // The exit is confirmed in its box before the host goes back to instance 1.
                Ok(loop);
                Assert.True(Play.RunUntil(loop, () => InWorldLoaded(1) && Play.IsShown<DlgMain>(), 3000));

                EnterArena(loop);
                // Its fight's count-down stays for its seconds.
                DlgArena3V3Start start = UIManager.Instance.GetDialog<DlgArena3V3Start>();
                // The count-down, shown at 5 on entry, must reach 1 while its dialog is still up.
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgArena3V3Start>() && Play.Shows(loop, start._countDownLabel, "1")));
                // Read again here for the arena's own left time, which runs from its 5 minutes
                // like the dungeon's grade.
                time = UIManager.Instance.GetDialog<DlgInstanceTime>();
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, time._arenaleftTime, "04:50")));
            });
        }

        [Fact]
        public void Arena_EndsAtItsTimeWithItsResultAndTheHostIsOut_AndItsFightIsInTheCombatLog()
        {
            GSRole other = null;
            // The host stands at x 7, z 9 before the arena, where he must be back after it; the
            // other role's one win ranks him above the host.
            Play.InWorld((server, role) => { role.x = 7; role.z = 9; other = Play.OtherRole(server); other.arena_win = 1; }, (loop, server, role) =>
            {
                EnterArena(loop);
                // The server's clock a little before the arena's 5 minutes: it goes on.
                server.Ahead = 290;
                loop.RunFrames(1);
                // Real time and more frames pass at 290, and the host must still be in instance 3:
                // the arena has not ended early.
                System.Threading.Thread.Sleep(1500);
                loop.RunFrames(5);
                Assert.Equal(3, UEGlobal.GetCurWorld().InstanceID);
                // At 300 the arena's time is up and its result must show, the host still inside.
                server.Ahead = 300;
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgArena3V3Result>, 1000));
                DlgArena3V3Result result = UIManager.Instance.GetDialog<DlgArena3V3Result>();
                // The host wins, the result showing the win and not the loss.
                Assert.True(result._win.activeSelf && !result._lose.activeSelf);
                Assert.Equal(3, UEGlobal.GetCurWorld().InstanceID);
                // A while after its result the host is back where he was.
                server.Ahead = 310;
                Assert.True(Play.RunUntil(loop, () => InWorldLoaded(1) && Play.IsShown<DlgMain>(), 3000));
                Assert.Equal(1, role.arena_win);
                Assert.Equal(new UnityEngine.Vector3(7, 0, 9), UEGlobal.GetHostPlayer().GetPos());
                // Back in the public world, at the spot he left from.
                Assert.Equal(UEDungeon.DUNGEON_TYPE.PUBLIC, UEPlayerUtil.GetHostDungeonType());

                // The won fight, against the role ranked above him, took him from second to first.
                Play.Click(loop, Menu<DlgArenaMain>(loop, m => m._arenaButton)._combatLogButton);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgArenaCombatLog>() && UIManager.Instance.GetDialog<DlgArenaCombatLog>()._logView.GetCellCount() == 1));
                DlgArenaCombatLog log = UIManager.Instance.GetDialog<DlgArenaCombatLog>();
                // Label 2 of the only log row shows the rank change 2 -> 1, label 0 the opponent's
                // name.
                Assert.True(Play.Shows(loop, log._logView.GetCell(0).GetCellComponent<UILabel>(2), "2 -> 1"));
                Assert.True(Play.Shows(loop, log._logView.GetCell(0).GetCellComponent<UILabel>(0), other.name));
                Assert.True(log._logView.GetCell(0).GetCellComponent<UISprite>(1).gameObject.activeSelf);
                // The combo label counts the one win.
                Assert.True(Play.Shows(loop, log._comboLabel, "1"));
            });
        }

        [Fact]
        public void Dungeon_RefusedPastItsDailyEntriesResetAndEnteredAgain()
        {
            Play.InWorld((server, role) =>
            {
                role.money = 100;
                role.vars["entries.7002"] = 1;
                role.vars["entered.7002"] = UETimeUtil.GetTime();
            }, (loop, server, role) =>
            {
                DlgDungeon dungeon = Menu<DlgDungeon>(loop, m => m._dungeonButton);
                Play.Click(loop, dungeon._dungeonView.GetCellList()[0]);
                Play.Click(loop, dungeon._registerButton);
                // The refusal's box offers the reset; its price is paid.
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMsgBox>));
                // The refusal's box names the dungeon, and no match info was made.
                Assert.Contains("Dragon Lair (Hard)", UIManager.Instance.GetDialog<DlgMsgBox>()._textLabel.text);
                Assert.Null(UEGlobal.GetTeamDungeonMan().MatchOkInfo);
                Ok(loop);
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostTreasure().Money == 80));
                Assert.Equal(80, role.money);

                // After the reset the same dungeon signs up, matches and is entered.
                Play.Click(loop, SignUpAndMatch(loop, 0)._acceptButton);
                Assert.True(Play.RunUntil(loop, () => InWorldLoaded(2), 3000));
                Assert.Equal(1, role.vars["entries.7002"]);
            });
        }

        [Fact]
        public void DungeonMatch_NamesTheSecondDungeonEnteredAtItsEntry()
        {
            Play.InWorld((loop, server, role) =>
            {
                // Cell 1 is the second dungeon; its match window must name it while the dump lists
                // both dungeons.
                DlgTeamMatch match = SignUpAndMatch(loop, 1);
                string dump = loop.Execute("dump");
                Assert.Contains("Dragon Lair (Hard)", dump);
                Assert.Contains("Spider Cave (Hard)", dump);
                Assert.True(Play.Shows(loop, match._dungeonLabel, "Spider Cave (Hard)"));
                Play.Click(loop, match._acceptButton);
                // The second dungeon loads as instance 5, the host at its entry point (-8, 0, 4)
                // and its tid 7004 recorded.
                Assert.True(Play.RunUntil(loop, () => InWorldLoaded(5), 3000));
                Assert.Equal(new UnityEngine.Vector3(-8, 0, 4), UEGlobal.GetHostPlayer().GetPos());
                Assert.Equal(7004, role.dungeon_tid);

                // Out again, the first dungeon's match in the same login starts with nobody accepted.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgInstanceTime>()._exitInstanceBtn);
                Ok(loop);
                Assert.True(Play.RunUntil(loop, () => InWorldLoaded(1) && Play.IsShown<DlgMain>(), 3000));
                // A new match for cell 0 in the same login: its accept button must show, so no
                // acceptance stayed from the earlier match.
                match = SignUpAndMatch(loop, 0);
                Assert.True(match._acceptButton.gameObject.activeSelf);
                Play.Click(loop, match._acceptButton);
                Assert.True(Play.RunUntil(loop, () => InWorldLoaded(2), 3000));
            });
        }

        [Fact]
        public void Dungeon_SignedUpEnteredAndLeft()
        {
            Play.InWorld((loop, server, role) =>
            {
                DlgDungeon dungeon = Menu<DlgDungeon>(loop, m => m._dungeonButton);
                Assert.Contains("Dragon Lair (Hard)", loop.Execute("dump"));
                Play.Click(loop, dungeon._dungeonView.GetCellList()[0]);
                Play.Click(loop, dungeon._registerButton);

                // One role is a match: the match button on the main screen opens it, and accepting enters.
                DlgMain main = UIManager.Instance.GetDialog<DlgMain>();
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetTeamDungeonMan().MatchOkInfo != null && main.TeamMatchBtn.IsShow()));
                Play.Click(loop, main.TeamMatchBtn);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgTeamMatch>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgTeamMatch>()._acceptButton);
                // In once the instance's world is loaded and its loading screen gone; then its exit leaves.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetCurWorld() != null && UEGlobal.GetCurWorld().InstanceID == 2 && UEGlobal.GetCurWorld().WorldLoaded
                    && !Play.IsShown<DlgLoading>() && UIManager.Instance.GetDialog<DlgInstanceTime>() != null
                    && UIManager.Instance.GetDialog<DlgInstanceTime>()._exitInstanceBtn.gameObject.activeInHierarchy, 3000));
                Assert.Equal(2, role.world_tid);

                Play.Click(loop, UIManager.Instance.GetDialog<DlgInstanceTime>()._exitInstanceBtn);
                Ok(loop);
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetCurWorld() != null && UEGlobal.GetCurWorld().InstanceID == 1
                    && Play.IsShown<DlgMain>() && !UIManager.Instance.GetDialog<DlgInstanceTime>().gameObject.activeInHierarchy, 3000));
                // After the exit both the client and the record are back in world 1, and the
                // instance time dialog is no longer active.
                Assert.Equal(1, role.world_tid);
            });
        }

        [Fact]
        public void Arena_MatchAcceptedAndEntered()
        {
            Play.InWorld((loop, server, role) =>
            {
                // A role with more wins ranks above the host.
                Play.OtherRole(server).arena_win = 3;
                DlgArenaMain arena = Menu<DlgArenaMain>(loop, m => m._arenaButton);
                Play.Click(loop, arena._arena3V3Button);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgArena3V3>() && UIManager.Instance.GetDialog<DlgArena3V3>()._rankLabel.text == "2"));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgArena3V3>()._registerButton);

                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgArena3V3Match>));
                // The match window lists the host's own name.
                Assert.Contains(role.name, loop.Execute("dump"));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgArena3V3Match>()._acceptButton);
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetCurWorld() != null && UEGlobal.GetCurWorld().InstanceID == 3
                    && UEPlayerUtil.GetHostDungeonType() == UEDungeon.DUNGEON_TYPE.ARENA3V3, 3000));
                Assert.False(Play.IsShown<DlgArenaMain>());
                // The arena main window is closed and the sign-up state reads UnRegister, since
                // the match is used up.
                Assert.Equal(TeamPlatform_STATE.UnRegister, UEGlobal.GetArenaMan().GetArenaState());
            });
        }

        // The other member's answer to the match he is given with the host.
        private static void Answer(Bot bot, bool accept)
        {
            // Waits for the invite that names both team members, the one given with the host.
            PlatformTeamInvite invite = bot.Wait<PlatformTeamInvite>(i => i.member_list.Count == 2);
            PlatformTeamInvite_Re re = new PlatformTeamInvite_Re();
            // retcode 0 accepts and 1 refuses.
            re.retcode = accept ? 0 : 1;
            re.platform_type = invite.platform_type;
            re.tid = invite.tid;
            re.wait_team_id = invite.wait_team_id;
            bot.Send(re);
        }

        [Fact]
        public void Matches_RefusedByATeamMemberCloseTheHostsWithTheirText_AndHisAcceptShowsOnTheHosts()
        {
            GSRole other = null;
            Play.InWorld((server, role) =>
            {
                other = Play.OtherRole(server);
                // A team of two led by the host, so each match puts both in it and the other
                // member's answer decides it.
                server.Store.teams.Add(new GSTeam { id = 1, leader = role.id, members = { role.id, other.id } });
            }, (loop, server, role) =>
            {
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other);
                Play.Click(loop, Menu<DlgArenaMain>(loop, m => m._arenaButton)._arena3V3Button);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgArena3V3>));
                DlgArena3V3 arena = UIManager.Instance.GetDialog<DlgArena3V3>();
                Play.Click(loop, arena._registerButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgArena3V3Match>));

                // The other member is matched with the host, and refuses: the sign-up ends.
                Answer(bot, false);
                // After the refusal the host sees its text, the match window closes and the
                // registered mark goes off.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("A team member declined the arena match.")
                    && !Play.IsShown<DlgArena3V3Match>() && !arena._registeredSprite.gameObject.activeSelf));
                // Both arena windows are closed through their back buttons before the dungeon's
                // sign-up opens the menu again.
                Play.Click(loop, arena.transform.Find(DlgPanel.BACK_BUTTON_NAME));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgArenaMain>().transform.Find(DlgPanel.BACK_BUTTON_NAME));

                // The same in a dungeon's match.
                SignUpAndMatch(loop, 0);
                Answer(bot, false);
                // A refused dungeon match closes the host's match window with its own text.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("A team member declined the dungeon match.")
                    && !Play.IsShown<DlgTeamMatch>()));

                // Matched again, he accepts: the host's window marks him, and not the host.
                DlgTeamMatch match = SignUpAndMatch(loop, 0);
                Answer(bot, true);
                // Cell 1 is the other member; its sprite 2 turns on once he accepts, while cell
                // 0's stays off, as the host has not.
                Assert.True(Play.RunUntil(loop, () => match._memberView.GetCell(1).GetCellComponent<UISprite>(2).gameObject.activeSelf));
                Assert.True(Play.Shows(loop, match._memberView.GetCell(1).GetCellComponent<UILabel>(0), other.name));
                Assert.False(match._memberView.GetCell(0).GetCellComponent<UISprite>(2).gameObject.activeSelf);
                // The host's accept button still shows, waiting for his own answer.
                Assert.True(match._acceptButton.gameObject.activeSelf);
            });
        }

        [Fact]
        public void Mount_RiddenAndLeft()
        {
            Play.InWorld((server, role) => role.mounts.Add(9301), (loop, server, role) =>
            {
                // The mount must be known to the client before its window is opened.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostMount().GetUnlockMountInfo(9301) != null));
                DlgMount mount = Menu<DlgMount>(loop, m => m._mountButton);
                Assert.Contains("Brown Horse", loop.Execute("dump"));
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                // The speed on foot is kept to compare with the ridden speed and with the speed
                // after getting off.
                float onFoot = host.GetMoveSpeed();
                Assert.True(onFoot > 0);
                Play.Click(loop, mount._rideButton);
                Assert.True(Play.RunUntil(loop, () => host.MountID == 9301));
                Assert.Equal(9301, role.riding);
                Assert.True(host.GetMoveSpeed() > onFoot);

                // The main screen's mount button gets off.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().MountBtn);
                Assert.True(Play.RunUntil(loop, () => host.MountID == 0));
                Assert.Equal(0, role.riding);
                // Off the mount, the record clears and the speed returns to its value on foot.
                Assert.Equal(onFoot, host.GetMoveSpeed());
            });
        }

        [Fact]
        public void Mount_CultivatedFromTheMountWindow()
        {
            Play.InWorld((server, role) =>
            {
                role.mounts.Add(9301);
                role.money = 1000;
                // One item 5001 in pack slot 0 with 1000 money: the stage's price.
                role.pack.Add(new GSItem { slot = 0, tid = 5001, count = 1 });
            }, (loop, server, role) =>
            {
                // The mount and the item must be known to the client before the window is opened.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostMount().GetUnlockMountInfo(9301) != null && UEGlobal.GetHostPackSet().GetItemNum(5001) == 1));
                Play.Click(loop, Menu<DlgMount>(loop, m => m._mountButton)._cultivateButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgCommonCultivate>));
                DlgCommonCultivateInfo info = UIManager.Instance.GetDialog<DlgCommonCultivate>()._cultivateInfo;
                // The cultivate window is showing the mount's viewport, not the wing's.
                Assert.True(info.ViewPorts[(int)UECultivateInfo.VIEWPORTTYPE.MOUNT].gameObject.activeSelf);
                Assert.False(info.ViewPorts[(int)UECultivateInfo.VIEWPORTTYPE.WING].gameObject.activeSelf);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgCommonCultivateLockChild>().UnlockBtn);
                Assert.True(Play.RunUntil(loop, () => role.vars.ContainsKey("growth.4.3302")));

                // The mount's stage takes its stone and money.
                DlgCommonCultivateUpgradeChild upgrade = UIManager.Instance.GetDialog<DlgCommonCultivateUpgradeChild>();
                Assert.True(Play.RunUntil(loop, () => upgrade.UpgradeBtn.gameObject.activeInHierarchy));
                Play.Click(loop, upgrade.UpgradeBtn);
                // Stage 2 is recorded.
                Assert.True(Play.RunUntil(loop, () => role.vars["growth.4.3302"] == 2));
                // Money 1000 less 800 and the pack empty: the stage took 200 money and the one
                // item.
                Assert.Equal(800, role.money);
                Assert.Empty(role.pack);
                // The max stage node shows after this stage.
                Assert.True(Play.RunUntil(loop, () => upgrade.MaxStageNode.activeInHierarchy));
            });
        }

        [Fact]
        public void Rankings_EachWindowShowsTheRolesInItsOrder()
        {
            Play.InWorld((loop, server, role) =>
            {
                GSRole higher = Play.OtherRole(server);
                // The other role at level 5 outranks the host on level; the host's 2 arena wins
                // put him first in the arena lists.
                higher.level = 5;
                role.arena_win = 2;
                server.Store.leagues.Add(new GSLeague { id = 1, name = "Low", level = 1, members = { role.id } });
                // The host's league at level 1 and the other's at level 2, so the league lists put
                // High first.
                server.Store.leagues.Add(new GSLeague { id = 2, name = "High", level = 2, members = { higher.id } });
                DlgRanksMain ranks = Menu<DlgRanksMain>(loop, m => m._rankButton);
                // Every one of the 19 ranking buttons is opened in turn.
                Assert.Equal(19, ranks._rankButtons.Length);
                foreach (DlgButton button in ranks._rankButtons)
                {
                    Play.Click(loop, button);
                    DlgRankingBase shown = null;
                    Assert.True(Play.RunUntil(loop, () =>
                    {
                        // The dialog's name is the button's with Rank turned into DlgRank, e.g.
                        // RankFlower opens DlgRankFlower.
                        shown = UIManager.Instance.GetDialog(button.name.Replace("Rank", "DlgRank")) as DlgRankingBase;
                        // Each list must show exactly two active rows, the host and the other
                        // role.
                        return shown != null && shown._scrollView.GetCellList().Count(c => c.gameObject.activeSelf) == 2;
                    }), button.name);
                    // The arena's rankings put the host first, the leagues' the higher league, the
                    // others the higher level.
                    string first = shown._scrollView.GetCell(0).GetCellComponent<UILabel>(1).text;
                    // The arena and 3v3 lists put the host first, the league lists High, every
                    // other list the higher level.
                    Assert.Equal(shown is DlgRankPlayerArena || shown is DlgRank3V3 ? role.name
                        : shown is DlgRankLeague || shown is DlgRankCampLeague ? "High" : higher.name, first);
                    Assert.Contains(first, loop.Execute("dump"));
                    Play.Click(loop, shown.transform.Find("BackButton").GetComponent<DlgButton>());
                }

                // The arena's own rankings open from the arena.
                Play.Click(loop, ranks.transform.Find("BackButton").GetComponent<DlgButton>());
                Play.Click(loop, Menu<DlgArenaMain>(loop, m => m._arenaButton)._rankingsButton);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgArenaRankings>()
                    && UIManager.Instance.GetDialog<DlgArenaRankings>()._scrollView.GetCellList().Count(c => c.gameObject.activeSelf
                        && c.GetCellComponent<UILabel>(1).text == role.name && c.GetCellComponent<UILabel>(0).text == "1") == 1));
            });
        }

        // The row of the role in the ranking window on screen, by its name.
        private static DlgGridCell RankRow(DlgTopRanking shown, string name)
        {
            // Returns null when no active row has that name.
            return shown._scrollView.GetCellList().FirstOrDefault(c => c.gameObject.activeSelf && c.GetCellComponent<UILabel>(1).text == name);
        }

        private static DlgTopRanking OpenRanking(PlayerLoop loop, DlgRanksMain ranks, string window)
        {
            // First throws if no ranking button maps to the window's name.
            Play.Click(loop, ranks._rankButtons.First(b => b.name.Replace("Rank", "DlgRank") == window));
            // The window counts as open when it is a DlgTopRanking, shown, with two active rows.
            Assert.True(Play.RunUntil(loop, () => UIManager.Instance.GetDialog(window) is DlgTopRanking shown && shown.IsShow()
                && shown._scrollView.GetCellList().Count(c => c.gameObject.activeSelf) == 2));
            return (DlgTopRanking)UIManager.Instance.GetDialog(window);
        }

        [Fact]
        public void Rankings_FightPowerAndFlowersOrderByTheirOwnValue()
        {
            GSRole other = null;
            Play.InWorld((server, role) =>
            {
                // The host's sword and horse outweigh the other's higher level; the other has more flowers.
                role.equipment.Add(new GSItem { slot = 0, tid = 1001, count = 1 });
                role.mounts.Add(9301);
                other = Play.OtherRole(server);
                other.level = 5;
                other.vars["flowers"] = 3;
            }, (loop, server, role) =>
            {
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                // The host's fight power must come in above 0 before the ranking reads it.
                Assert.True(Play.RunUntil(loop, () => host.FightPower > 0));
                DlgRanksMain ranks = Menu<DlgRanksMain>(loop, m => m._rankButton);
                DlgTopRanking power = OpenRanking(loop, ranks, "DlgRankPlayerFightPoint");
                Assert.Equal(role.name, power._scrollView.GetCell(0).GetCellComponent<UILabel>(1).text);
                // The host's row shows his own fight power, and the other's row 0, so the sword
                // and mount outrank the other's level.
                Assert.True(Play.Shows(loop, RankRow(power, role.name).GetCellComponent<UILabel>(2), host.FightPower.ToString()));
                Assert.True(Play.Shows(loop, RankRow(power, other.name).GetCellComponent<UILabel>(2), "0"));
                Play.Click(loop, power.transform.Find("BackButton").GetComponent<DlgButton>());

                DlgTopRanking flowers = OpenRanking(loop, ranks, "DlgRankFlower");
                Assert.Equal(other.name, flowers._scrollView.GetCell(0).GetCellComponent<UILabel>(1).text);
                Assert.True(Play.Shows(loop, RankRow(flowers, other.name).GetCellComponent<UILabel>(2), "3"));
                // The other's 3 flowers put him first and the host's own rank reads 2.
                Assert.True(Play.Shows(loop, flowers._hostRank, "2"));
            });
        }

        [Fact]
        public void Camp_JoinedAndItsContributionsShown()
        {
            Play.InWorld((loop, server, role) =>
            {
                // The other role in camp 2 gives that camp the one member its count reads below.
                Play.OtherRole(server).camp = 2;
                DlgCampBattleInfo battle = Menu<DlgCampBattleInfo>(loop, m => m._campButton);
                Play.Click(loop, battle._campButton);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgJoinTheCamp>() && UIManager.Instance.GetDialog<DlgJoinTheCamp>()._secondBoomLabel.text == "1"));
                // The host joins the first camp, whose score must then read 1.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgJoinTheCamp>()._joinFirstButton);

                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgTheCamp>() && UIManager.Instance.GetDialog<DlgTheCamp>()._campScoreA.text == "1"));
                Assert.False(Play.IsShown<DlgJoinTheCamp>());
                Assert.Equal(UECampBattleMan.CAMP_ENUM.CAMP_A, UECampBattleMan.GetHostPlayerCamp());
                Assert.Equal(1, role.camp);
                Assert.True(Play.Shows(loop, battle._campLabel, "Dawn"));

                Play.Click(loop, battle._infoButton);
                // The info window ranks the host first and lists his name.
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgCampInfo>() && UIManager.Instance.GetDialog<DlgCampInfo>()._myRankLabel.text == "1"));
                Assert.Contains(role.name, loop.Execute("dump"));
            });
        }

        // The host asks the other player by the stand-in's console (VERB HOST OTHER), whose bot
        // refuses, which the host is told, then accepts.
        private static void RefusedThenAccepted<TAsked>(PlayerLoop loop, GSServer server, GSRole role, GSRole other, Bot bot,
            string verb, System.Func<bool, UEGSCmd> answer) where TAsked : UEGSCmd
        {
            // Refuses once, then accepts; the accept's effect is left for the caller to check.
            foreach (bool agree in new[] { false, true })
            {
                Assert.StartsWith(verb + ":", GSConsole.Execute(server, verb + " " + role.name + " " + other.name));
                // The bot must receive the asked command, found by the id HomeJobTests.Id reads.
                Assert.NotNull(bot.Wait<LineData>(l => UEGSCmd.CreateS2CCmd(HomeJobTests.Id(l)) is TAsked));
                LineData line = new LineData();
                // The answer is marshalled into a LineData and sent as the other role.
                line.command_data = answer(agree).Marshal();
                bot.Send(line);
                if (!agree)
                {
                    // A refusal must reach the host as a text naming the other role and the verb.
                    Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains(other.name + " refused your " + verb + ".")));
                }
            }
        }

        [Fact]
        public void Hug_AcceptedAndReleased_AndTheAskerIsToldARefusalAndCarriesOnAnAccept()
        {
            Play.InWorld((loop, server, role) =>
            {
                GSRole other = Play.OtherRole(server);
                // The other role asks the host first; the host's message box names him and Ok
                // accepts.
                Assert.StartsWith("hug:", GSConsole.Execute(server, "hug " + other.name + " " + role.name));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMsgBox>));
                Assert.True(Play.Shows(loop, UIManager.Instance.GetDialog<DlgMsgBox>()._textLabel, other.name + " asks to hug you"));
                Ok(loop);
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                // Accepted: the host is the one hugged, bound to the other role.
                Assert.True(Play.RunUntil(loop, () => host.BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED && host.BindBuddyID == other.id));

                DlgMain main = UIManager.Instance.GetDialog<DlgMain>();
                Assert.True(Play.RunUntil(loop, () => main.ReleaseHug.gameObject.activeInHierarchy));
                Play.Click(loop, main.ReleaseHug);
                // The release button asks for a confirmation, and its Ok ends the bind.
                Ok(loop);
                Assert.True(Play.RunUntil(loop, () => host.BindMode == UEPlayerDef.BIND_MODE.NONE));

                // The host asks the other player, who refuses, then accepts: the host is told, then
                // carries him.
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other);
                // Now the host asks the bot's role.
                RefusedThenAccepted<UEGSS2CPlayerBindInvite>(loop, server, role, other, bot, "hug",
                    agree => new UEGSC2SBindPlayerInviteRe { who = role.id, agree = agree });
                // Accepted: the host does the hugging, bound to the other role, and the bot
                // receives the bind start.
                Assert.True(Play.RunUntil(loop, () => host.BindMode == UEPlayerDef.BIND_MODE.BIND_HUG && host.BindBuddyID == other.id));
                Assert.NotNull(bot.Wait<LineData>(l => UEGSCmd.CreateS2CCmd(HomeJobTests.Id(l)) is UEGSS2CPlayerBindStart));
                // He lets go: the host carries him no more.
                LineData release = new LineData();
                // The bot's cancel ends the bind on the host's side.
                release.command_data = new UEGSC2SBindPlayerCancel().Marshal();
                bot.Send(release);
                Assert.True(Play.RunUntil(loop, () => host.BindMode == UEPlayerDef.BIND_MODE.NONE));
            });
        }

        [Fact]
        public void Duel_AnsweredAndEndedWithItsResult_AndTheAskerIsToldARefusalAndFightsAnAccepted()
        {
            Play.InWorld((loop, server, role) =>
            {
                GSRole other = Play.OtherRole(server);
                // Level 3 is above the host's, so the other role wins every duel.
                other.level = 3;
                Assert.StartsWith("duel:", GSConsole.Execute(server, "duel " + other.name + " " + role.name));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgInviteMessage>, 1000));
                DlgInviteMessage invite = UIManager.Instance.GetDialog<DlgInviteMessage>();
                Assert.Contains(other.name, invite._textLabel.text);
                // The host agrees in the invite dialog.
                Play.Click(loop, invite._agreeButton);

                // The prepare, then the result, which the higher level wins: the host lost.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("DlgDuelPrepare/Label  label=\"The duel begins soon.\"")));
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgDuelResult>() && !Play.IsShown<DlgDuelPrepare>()));
                DlgDuelResult result = UIManager.Instance.GetDialog<DlgDuelResult>();
                // The host lost: only the loss is shown.
                Assert.True(result._lose.activeSelf && !result._win.activeSelf && !result._draw.activeSelf);
                Play.Click(loop, result.transform.Find("BackButton").GetComponent<DlgButton>());

                // The host asks the other player, who refuses: the host is told; asked again, he
                // accepts, and the host has his prepare and his result.
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other);
                // The host asks the bot's role, who refuses and then accepts.
                RefusedThenAccepted<UEGSS2CDuelRecvRequest>(loop, server, role, other, bot, "duel",
                    agree => new UEGSC2SDuelReply { who = role.id, agree = agree });
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgDuelPrepare>));
                // The prepare shows with the other role as the duel's target, and the result again
                // shows the loss.
                Assert.Equal(other.id, UEGlobal.GetHostPlayer().DuelInfo.DuelTarget);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgDuelResult>() && !Play.IsShown<DlgDuelPrepare>()));
                Assert.True(UIManager.Instance.GetDialog<DlgDuelResult>()._lose.activeSelf);
            });
        }

        [Fact]
        public void Servants_SummonedToAPlaceAndRecalled()
        {
            Play.InWorld((server, role) =>
            {
                role.servants.AddRange(new[] { 9101, 9102 });
                // Two summon places, the first holding servant 9101 from the start.
                role.summon_places = 2;
                role.summoned[0] = 9101;
            }, (loop, server, role) =>
            {
                // The client must know both places before the window opens.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostServant().SummonLocationNum == 2));
                Menu<DlgMinionMain>(loop, m => m._minionButton);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgServantCollection>()
                    && UIManager.Instance.GetDialog<DlgServantCollection>()._summonView.GetCellList().Count(c => c.gameObject.activeSelf) == 2));
                DlgServantCollection collection = UIManager.Instance.GetDialog<DlgServantCollection>();
                Assert.Equal(2, collection._servantView.GetCellList().Count(c => c.gameObject.activeSelf));
                UILabel first = collection._summonView.GetCell(0).GetCellComponent<UILabel>(0);
                UILabel second = collection._summonView.GetCell(1).GetCellComponent<UILabel>(0);
                Assert.True(Play.Shows(loop, first, "Fox Spirit"));
                // The first place names the Fox Spirit, the second is empty.
                Assert.Equal(string.Empty, second.text);

                // The Stone Golem to the second place.
                DlgGridCell golem = collection._servantView.GetCell(1);
                Assert.Equal("Stone Golem", golem.GetCellComponent<UILabel>(0).text);
                Assert.False(golem.GetCellComponent<UISprite>(3).gameObject.activeSelf);
                Play.Click(loop, golem);
                // The servant, then the empty second place, then Summon.
                Play.Click(loop, collection._summonView.GetCell(1));
                Play.Click(loop, collection._summonButton);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, second, "Stone Golem")));
                Assert.Equal(9102, role.summoned[1]);

                // The Fox Spirit recalled from the first.
                Play.Click(loop, collection._summonView.GetCell(0));
                Play.Click(loop, collection._recallButton);
                Assert.True(Play.RunUntil(loop, () => first.text == string.Empty));
                // Recalling place 0 removes its entry from the record, and the second place still
                // names the Stone Golem.
                Assert.False(role.summoned.ContainsKey(0));
                Assert.True(Play.Shows(loop, second, "Stone Golem"));
            });
        }
    }
}
