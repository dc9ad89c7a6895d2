/*
 * Drives the login flow through PlayerLoop against the test's GSServer. It covers a new account
 * creating its first role, the role list's create and back buttons, reconnecting after the server
 * restarts, changing line from the map, and a registration refusal. It also covers the back key's
 * quit dialog in the world and at the login, and a pause held past its limit. Most tests use
 * Play's helpers, which copy the account store to a temp file, log in and quit the player in a
 * finally block; the last test starts Player.dll as a separate process instead. The Network
 * collection keeps these tests from running in parallel with the other network tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Player;
using Xunit;

namespace Game.Tests
{
    // The login jobs from the start: the stand-in's answers, role creation, reconnect, change line.
    [Collection("Network")]
    public class LoginJobTests
    {
        [Fact]
        public void NewAccount_CreatesARoleThroughTheCreateDialog_AndEntersTheWorld()
        {
            Play.WithStandIn((server, role) =>
            {
                // The account is added with no roles, so after login the client is expected to
                // open the create dialog instead of the role list; the role WithStandIn made
                // belongs to account "test" and is not used here.
                GSAccount account = new GSAccount();
                account.name = "newcomer";
                account.password = "newcomer";
                server.Store.accounts.Add(account);
                // Play.Login returns right after clicking the login button, before the server
                // answers, which is why the waiting dialog can still be found in the dump.
                PlayerLoop loop = Play.Login(server, account.name, account.password);
                try
                {
                    // Until the stand-in answers, the login's wait says so.
                    Assert.Contains("DlgWaitingForLogin/Label  label=\"Logging in...\"", loop.Execute("dump"));
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgCreateRole>, 3000));
                    DlgCreateRole dlg = UIManager.Instance.GetDialog<DlgCreateRole>();
                    // Index 1 is chosen in both button arrays, and the stored role's prof and
                    // gender are checked to be 1, so the choice is seen to travel from the buttons
                    // into the server's role.
                    Play.Click(loop, dlg._profButtons[1]);
                    Play.Click(loop, dlg._genderButtons[1]);
                    Play.Click(loop, dlg._createButton);
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMain>, 3000));

                    // Assert.Single checks that the account now holds exactly one role and returns
                    // it; the host ID then ties the world that was entered to that role.
                    GSRole created = Assert.Single(account.roles);
                    Assert.Equal(1, created.prof);
                    Assert.Equal(1, created.gender);
                    Assert.Equal(created.id, UEGlobal.GetHostPlayerID());
                    Assert.Contains(created.name, loop.Execute("dump"));
                }
                finally
                {
                    // Quitting in finally shuts the player down even when an assertion above
                    // fails, so a failure does not leave this player running.
                    loop.Execute("quit");
                }
            });
        }

        [Fact]
        public void RoleList_AnEmptyCellOpensTheCreateDialog_AndBackReturnsToTheList()
        {
            Play.WithStandIn((server, role) =>
            {
                // With its defaults, Login signs in as account "test"; cell 1 of the list is then
                // the empty cell whose click swaps the list for the create dialog.
                PlayerLoop loop = Play.Login(server);
                try
                {
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgSelectRole>, 3000));
                    DlgSelectRole select = UIManager.Instance.GetDialog<DlgSelectRole>();
                    Play.Click(loop, select._gridView.GetComponentsInChildren<DlgSelectRoleCell>()[1]);
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgCreateRole>));
                    Assert.False(Play.IsShown<DlgSelectRole>());

                    // The create dialog's back button is looked up by DlgPanel.BACK_BUTTON_NAME
                    // among its children, the same name the other tests pass to transform.Find for
                    // back buttons.
                    Play.Click(loop, UEMonoTools.GetComponentInChildrenByName<DlgButton>(
                        UIManager.Instance.GetDialog<DlgCreateRole>().gameObject, DlgPanel.BACK_BUTTON_NAME, true));
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgSelectRole>));
                    Assert.False(Play.IsShown<DlgCreateRole>());
                }
                finally
                {
                    loop.Execute("quit");
                }
            });
        }

        [Fact]
        public void DroppedLink_ReconnectsIntoTheWorldWithTheSameRole()
        {
            Play.InWorld((loop, server, role) =>
            {
                // The stand-in goes down and comes back on its port: the client's link drops.
                int port = UEGlobal.GetServerListMan().SelectInfo.RadomPort();
                server.Stop();
                server.Start(port);
                // This short budget only has to see the client notice the drop and enter
                // RECONNECT; the next wait covers the full return to GAMEGAME with StartGameSent
                // and DlgMain shown.
                Assert.True(Play.RunUntil(loop, () => UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.RECONNECT, 1000));

                Assert.True(Play.RunUntil(loop, () => UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMEGAME
                    && UEMainFrame.Get().StartGameSent && Play.IsShown<DlgMain>(), 3000));
                // The same role ID and name after the reconnect show that the client went straight
                // back into the world with its role, not through the role list.
                Assert.Equal(role.id, UEGlobal.GetHostPlayerID());
                Assert.Contains(role.name, loop.Execute("dump"));
            });
        }

        [Fact]
        public void MapFromTheMainDialog_ChoosingLine2PutsTheHostOnLine2()
        {
            Play.InWorld((loop, server, role) =>
            {
                DlgMain main = UIManager.Instance.GetDialog<DlgMain>();
                Play.Click(loop, main._mapBtn);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMap>));
                DlgMap map = UIManager.Instance.GetDialog<DlgMap>();
                // The line list fills after the map opens, so the test waits for its three cells
                // before clicking one; cell index 1 is the line that must end up as CurLineID 2.
                Assert.True(Play.RunUntil(loop, () => map._lineView.GetComponentsInChildren<DlgGridCell>().Length == 3));
                Assert.Contains("Line 2", loop.Execute("dump"));

                Play.Click(loop, map._lineView.GetComponentsInChildren<DlgGridCell>()[1]);
                // A line change counts as done only when the server list's current line is 2, the
                // start-game request has been sent and DlgMain is shown again, within 1000 frames.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetServerListMan().CurLineID == 2 && UEMainFrame.Get().StartGameSent
                    && Play.IsShown<DlgMain>(), 1000));
                Assert.False(Play.IsShown<DlgMap>());
                // DlgMain's line label shows the bare number "2", and the unchanged host ID shows
                // that the same role came back on the new line.
                Assert.Equal("2", UIManager.Instance.GetDialog<DlgMain>()._line.text);
                Assert.Equal(role.id, UEGlobal.GetHostPlayerID());
            });
        }

        [Fact]
        public void RegisterForm_AValidFormReachesTheSdk_WhoseRefusalIsShown()
        {
            Play.AtLogin(loop =>
            {
                // DlgServerSelect is closed before the login dialog's buttons are used, as
                // Play.Login also does.
                UIManager.Instance.CloseDialog<DlgServerSelect>();
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLogin>()._registerButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgRegisterAccount>));
                DlgRegisterAccount form = UIManager.Instance.GetDialog<DlgRegisterAccount>();
                Play.Type(loop, form._iptAccount, "newcomer01");
                Play.Type(loop, form._iptPassword1, "secret01");
                Play.Type(loop, form._iptPassword2, "secret01");
                Play.Type(loop, form._iptEmailAddr, "newcomer@example.org");
                // The typed fields pass the form's own checks, so the request goes on to the SDK;
                // after five frames the form is still open and the dump holds the localized
                // AU_ERROR_SYSTEM text.
                Play.Click(loop, form._btnRegister);
                loop.RunFrames(5);

                Assert.True(Play.IsShown<DlgRegisterAccount>());
                Assert.Contains(UEGlobal.GetString("AU_ERROR_SYSTEM"), loop.Execute("dump"));
            });
        }

        // The back key's window in the world.
        private static DlgQuitGame BackKey(PlayerLoop loop)
        {
            // The loop's key command answers an empty string when the key is taken; the quit
            // dialog then has to appear within RunUntil's default budget.
            Assert.Equal(string.Empty, loop.Execute("key Escape"));
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgQuitGame>));
            return UIManager.Instance.GetDialog<DlgQuitGame>();
        }

        [Fact]
        public void BackKey_GoesBackToTheRoleList_WhereASecondRoleEnters_AndToTheLogin_WhereANewLoginWorks()
        {
            // other is set inside the setup lambda, which runs before login, so the second role is
            // already in the account when the role list is first sent.
            GSRole other = null;
            Play.InWorld((server, role) => other = Play.OtherRole(server), (loop, server, role) =>
            {
                Play.Click(loop, BackKey(loop)._reselRoleButton);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgSelectRole>() && !Play.IsShown<DlgMain>(), 3000));
                DlgSelectRole select = UIManager.Instance.GetDialog<DlgSelectRole>();
                // The list fills after it shows, so the test waits for at least two cells;
                // clicking cell 1 and entering must then give the second role's ID as the host.
                Assert.True(Play.RunUntil(loop, () => select._gridView.GetComponentsInChildren<DlgSelectRoleCell>().Length >= 2));
                Assert.Contains(other.name, loop.Execute("dump"));
                Play.Click(loop, select._gridView.GetComponentsInChildren<DlgSelectRoleCell>()[1]);
                Play.Click(loop, select._enterGame);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMain>, 3000));
                Assert.Equal(other.id, UEGlobal.GetHostPlayerID());

                // The selected server info is kept in a local so that it can be set again after
                // the client restarts below.
                UEServerInfo stand = UEGlobal.GetServerListMan().SelectInfo;
                Play.Click(loop, BackKey(loop)._backLoginButton);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgLogin>() && !Play.IsShown<DlgMain>(), 3000));
                // The client starts again: behind the server lock the test chooses the stand-in again.
                UEGlobal.GetServerListMan().SelectInfo = stand;
                UIManager.Instance.CloseDialog<DlgServerSelect>();
                DlgLogin login = UIManager.Instance.GetDialog<DlgLogin>();
                // The same account and password as Play.Login show that a second login in the same
                // process reaches the role list, with the first role's name listed in it.
                Play.Type(loop, login._account, "test");
                Play.Type(loop, login._password, "test");
                Play.Click(loop, login._loginButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgSelectRole>, 3000));
                Assert.Contains(role.name, loop.Execute("dump"));
            });
        }

        [Fact]
        public void BackKey_AtTheLoginOffersOnlyQuitting_WhichEndsTheGame()
        {
            Play.AtLogin(loop =>
            {
                UIManager.Instance.CloseDialog<DlgServerSelect>();
                DlgQuitGame quit = BackKey(loop);
                // At the login the quit dialog must list its quit button and neither of the two
                // buttons that the in-world test uses to go back.
                string dump = loop.Execute("dump");
                Assert.Contains("UIRoot/DlgQuitGame/_quitButton", dump);
                Assert.DoesNotContain("_reselRoleButton", dump);
                Assert.DoesNotContain("_backLoginButton", dump);

                // The quit button ends the loop by itself: loop.Quit is set and UEMainFrame.Get
                // returns null, and AtLogin's own quit in finally still runs afterwards.
                Play.Click(loop, quit._quitButton);
                Assert.True(loop.Quit);
                Assert.Null(UEMainFrame.Get());
            });
        }

        [Fact]
        public void Pause_ResumedInTimeKeepsTheSession_HeldPast300sClosesIt_AndResumeReconnects()
        {
            Play.InWorld((loop, server, role) =>
            {
                // The link object is taken before the pauses, so each check reads the state of
                // this same GLinkClient and not of one made by a reconnect.
                LANRAREL.GLinkClient link = UEGlobal.GetSession().NetManager;
                // A second pause before the resume keeps it too: the link stays up at each resume, not closed and reconnected.
                for (int i = 0; i < 100; i++)
                {
                    loop.Execute("pause");
                    loop.Execute("pause");
                    Assert.Equal(string.Empty, loop.Execute("resume"));
                    Assert.Equal(LANRAREL.GLinkClient.LinkState.KEEPING, link.linkState);
                }
                // Thirty more frames give any late handling of the pauses time to run before the
                // link and client state are checked again.
                loop.RunFrames(30);
                Assert.Equal(LANRAREL.GLinkClient.LinkState.KEEPING, link.linkState);
                Assert.Equal(UEMainFrame.CLIENT_STATE.GAMEGAME, UEMainFrame.Get().ClientState);

                // The pause began 300 s ago by the watch's own clock.
                Assert.Equal(string.Empty, loop.Execute("pause"));
                // mPauseInfo and mBeginTime are private, so reflection reaches the pause watch on
                // UEMainFrame and moves its start back by 300000 ms instead of waiting that long.
                object watch = typeof(UEMainFrame).GetField("mPauseInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UEMainFrame.Get());
                typeof(UEPauseInfo).GetField("mBeginTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(watch, UETimeUtil.GetMilliSecond() - 300000u);
                // No frames run during this wait, so the session has to be closed off the frame
                // loop; Connected is polled every 10 ms for at most 500 tries, about five seconds.
                for (int i = 0; i < 500 && UEGlobal.GetSession().Connected; i++)
                {
                    Thread.Sleep(10);
                }
                Assert.False(UEGlobal.GetSession().Connected);
                Assert.Equal(LANRAREL.GLinkClient.LinkState.CLOSED, link.linkState);

                // Resume answers an empty string and puts the client into RECONNECT at once, which
                // is checked before any frame runs.
                Assert.Equal(string.Empty, loop.Execute("resume"));
                Assert.Equal(UEMainFrame.CLIENT_STATE.RECONNECT, UEMainFrame.Get().ClientState);
                Assert.True(Play.RunUntil(loop, () => UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMEGAME
                    && UEMainFrame.Get().StartGameSent && Play.IsShown<DlgMain>(), 3000));
                Assert.Equal(role.id, UEGlobal.GetHostPlayerID());
                Assert.Equal(LANRAREL.GLinkClient.LinkState.KEEPING, UEGlobal.GetSession().NetManager.linkState);
                // The game start back from the background checks the version again; its answer ends it.
                Assert.True(Play.RunUntil(loop, () => !UEGlobal.GetGame().VersionCheck.ReturnToFrontDesk, 3000));
            });
        }

        [Fact]
        public void Player_QuitDuringAPauseEndsTheProcessAtOnce()
        {
            // A random name under the temp path gives the child process its own data directory,
            // passed in through UNITY_DATA_DIR and deleted afterwards if the player created it.
            string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"));
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.Environment["UNITY_DATA_DIR"] = data;
            using (Process player = Process.Start(start))
            {
                // Standard output is drained in the background and not awaited, so the child
                // cannot block on a full output pipe while the test waits for it to exit.
                player.StandardOutput.ReadToEndAsync();
                player.StandardInput.WriteLine("pause");
                player.StandardInput.WriteLine("quit");
                // The 30-second wait bounds the test; a process still running after it is killed
                // before the assert fails, so no player is left behind.
                bool ended = player.WaitForExit(30000);
                if (!ended)
                {
                    player.Kill();
                }
                Assert.True(ended);
            }
            if (Directory.Exists(data))
            {
                Directory.Delete(data, true);
            }
        }
    }
}
