using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The start opens sessions (PollIO is static) and the game's singletons are static: one at a time.
    [Collection("Network")]
    public class StartTests
    {
        private static bool RunUntil(PlayerLoop loop, Func<bool> done, int maxFrames = 300)
        {
            // Unpaced frames; the short wait gives the network threads their time.
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                loop.RunFrames(1);
                System.Threading.Thread.Sleep(2);
            }
            return done();
        }

        private static bool IsShown<T>() where T : DlgPanel
        {
            T dlg = UIManager.Instance == null ? null : UIManager.Instance.GetDialog<T>();
            return dlg != null && dlg.IsShow();
        }

        private static string PathOf(Component comp)
        {
            string path = comp.transform.name;
            for (Transform t = comp.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
            }
            return path;
        }

        [Fact]
        public void Start_ShowsLoginDialog_AndTheLockedListLeavesLoginClosed()
        {
            PlayerLoop loop = new PlayerLoop();
            loop.Paced = false;
            loop.Start();
            try
            {
                Assert.True(RunUntil(loop, IsShown<DlgLogin>));
                string dump = loop.Execute("dump");
                Assert.Contains("_account", dump);
                Assert.Contains("_password", dump);
                Assert.Contains("_curServer", dump);

                // The listed server's address does not pass the server lock, so it cannot be chosen.
                UEServerMan servMan = UEGlobal.GetServerListMan();
                servMan.SetSelectID(0, 0);
                Assert.Null(servMan.SelectInfo);

                // Closing the server list shows the login again; with no server chosen its button
                // returns before opening the session.
                UIManager.Instance.CloseDialog<DlgServerSelect>();
                Assert.Equal(string.Empty, loop.Execute("click " + PathOf(UIManager.Instance.GetDialog<DlgLogin>()._loginButton)));
                loop.RunFrames(5);
                Assert.True(UEGlobal.GetSession().IsDisconnect());
                Assert.False(IsShown<DlgWaitingForLogin>());
            }
            finally
            {
                loop.Execute("quit");
            }
        }

        // From the start through the login dialog, the stand-in's handshake and the role list into
        // the world; the stand-in's account "test" gets one role first.
        private static PlayerLoop EnterWorld(GSServer server)
        {
            int port = server.Start(0);
            PlayerLoop loop = new PlayerLoop();
            loop.Paced = false;
            loop.Start();
            Assert.True(RunUntil(loop, IsShown<DlgLogin>));

            // Behind the server lock the test chooses the stand-in itself.
            UEServerInfo info = new UEServerInfo(new UEServerZoneInfo());
            info.ServerName = "stand-in";
            info.ServerAddress = "127.0.0.1";
            info.SetPorts(port.ToString());
            UEGlobal.GetServerListMan().SelectInfo = info;
            UIManager.Instance.CloseDialog<DlgServerSelect>();

            DlgLogin login = UIManager.Instance.GetDialog<DlgLogin>();
            loop.Execute("type " + PathOf(login._account) + " test");
            loop.Execute("type " + PathOf(login._password) + " test");
            loop.Execute("click " + PathOf(login._loginButton));
            Assert.True(RunUntil(loop, IsShown<DlgSelectRole>, 3000));

            loop.Execute("click " + PathOf(UIManager.Instance.GetDialog<DlgSelectRole>()._enterGame));
            Assert.True(RunUntil(loop, IsShown<DlgMain>, 3000));
            return loop;
        }

        private static void WithStandIn(Action<GSServer, GSRole> body)
        {
            string state = Path.GetTempFileName();
            File.Copy(Path.Combine(AppContext.BaseDirectory, "accounts.json"), state, true);
            GSServer server = new GSServer(state);
            GSRole role = server.Store.NewRole(server.Store.FindAccount("test"), 0, 1, UETimeUtil.GetTime());
            try
            {
                body(server, role);
            }
            finally
            {
                server.Stop();
                File.Delete(state);
            }
        }

        [Fact]
        public void Start_LoginSelectRoleAndEnterWorld_ShowsMainDialog()
        {
            WithStandIn((server, role) =>
            {
                PlayerLoop loop = EnterWorld(server);
                try
                {
                    Assert.Equal(UEMainFrame.CLIENT_STATE.GAMEGAME, UEMainFrame.Get().ClientState);
                    Assert.Equal(role.name, UEGlobal.GetHostPlayerName());
                    Assert.Equal(role.level, UEGlobal.GetHostPlayerLevel());
                    string dump = loop.Execute("dump");
                    Assert.Contains(role.name, dump);
                }
                finally
                {
                    loop.Execute("quit");
                }
            });
        }

        [Fact]
        public void LogoutBackToLogin_ClosesSessionAndShowsLoginAfterTheJump()
        {
            WithStandIn((server, role) =>
            {
                PlayerLoop loop = EnterWorld(server);
                try
                {
                    // The jump back to the login instance closes the game's dialogs; the login dialog
                    // must still be there afterwards.
                    UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);
                    Assert.True(RunUntil(loop, IsShown<DlgLogin>));
                    Assert.Equal(UEMainFrame.CLIENT_STATE.GAMELOGIN, UEMainFrame.Get().ClientState);
                    Assert.True(UEGlobal.GetSession().IsDisconnect());
                    Assert.False(IsShown<DlgMain>());
                }
                finally
                {
                    loop.Execute("quit");
                }
            });
        }
    }
}
