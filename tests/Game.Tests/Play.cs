using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Drives the player program as a user does: from the start, through the login behind the server
    // lock, into the world, then by click and type on the dialogs' own objects.
    internal static class Play
    {
        public static bool RunUntil(PlayerLoop loop, Func<bool> done, int maxFrames = 300)
        {
            // Unpaced frames; the short wait gives the network threads their time. On a slow or
            // loaded machine those threads lag behind the frames, so a wait of the default budget
            // or more lasts at least as long as its frames would take paced (a shorter one waits a
            // set game time).
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            double seconds = maxFrames < 300 ? 0 : maxFrames * loop.FrameTime;
            for (int i = 0; (i < maxFrames || watch.Elapsed.TotalSeconds < seconds) && !done(); i++)
            {
                loop.RunFrames(1);
                System.Threading.Thread.Sleep(2);
            }
            return done();
        }

        public static bool IsShown<T>() where T : DlgPanel
        {
            T dlg = UIManager.Instance == null ? null : UIManager.Instance.GetDialog<T>();
            return dlg != null && dlg.IsShow();
        }

        public static string PathOf(Component comp)
        {
            string path = comp.transform.name;
            for (Transform t = comp.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
            }
            return path;
        }

        // The dump shows the label with just this text.
        public static bool Shows(PlayerLoop loop, Component comp, string text)
        {
            return loop.Execute("dump").Contains(PathOf(comp) + "  label=\"" + text + "\"\n");
        }

        // Clicks the object as a tap does; the player answers nothing when the object is there.
        public static void Click(PlayerLoop loop, Component comp)
        {
            Assert.Equal(string.Empty, loop.Execute("click " + PathOf(comp)));
        }

        public static void Type(PlayerLoop loop, Component comp, string text)
        {
            Assert.Equal(string.Empty, loop.Execute("type " + PathOf(comp) + " " + text));
        }

        // Starts the player as far as the login dialog.
        public static PlayerLoop Start()
        {
            PlayerLoop loop = new PlayerLoop();
            loop.Paced = false;
            loop.Start();
            Assert.True(RunUntil(loop, IsShown<DlgLogin>));
            return loop;
        }

        // Starts the player at the login dialog, runs the body, and quits the player.
        public static void AtLogin(Action<PlayerLoop> body)
        {
            PlayerLoop loop = Start();
            try
            {
                body(loop);
            }
            finally
            {
                loop.Execute("quit");
            }
        }

        // Starts the player and logs in to the stand-in, as far as the role list.
        public static PlayerLoop Login(GSServer server, string account = "test", string password = "test")
        {
            int port = server.Start(0);
            PlayerLoop loop = Start();

            // Behind the server lock the test chooses the stand-in itself.
            UEServerInfo info = new UEServerInfo(new UEServerZoneInfo());
            info.ServerName = "stand-in";
            info.ServerAddress = "127.0.0.1";
            info.SetPorts(port.ToString());
            UEGlobal.GetServerListMan().SelectInfo = info;
            UIManager.Instance.CloseDialog<DlgServerSelect>();

            DlgLogin login = UIManager.Instance.GetDialog<DlgLogin>();
            Type(loop, login._account, account);
            Type(loop, login._password, password);
            Click(loop, login._loginButton);
            return loop;
        }

        // From the start through the login dialog, the stand-in's handshake and the role list into
        // the world with the account's first role.
        public static PlayerLoop EnterWorld(GSServer server)
        {
            PlayerLoop loop = Login(server);
            Assert.True(RunUntil(loop, IsShown<DlgSelectRole>, 3000));
            Click(loop, UIManager.Instance.GetDialog<DlgSelectRole>()._enterGame);
            Assert.True(RunUntil(loop, IsShown<DlgMain>, 3000));
            return loop;
        }

        // A stand-in on a copy of the shipped accounts, whose account "test" gets one role first.
        public static void WithStandIn(Action<GSServer, GSRole> body)
        {
            string state = Path.GetTempFileName();
            File.Copy(Path.Combine(AppContext.BaseDirectory, "accounts.json"), state, true);
            GSServer server = new GSServer(state);
            GSRole role = server.Store.NewRole(server.Store.FindAccount("test"), 0, 1, UETimeUtil.GetTime());
            // The role list chooses the role last entered with, which was another stand-in's.
            PlayerPrefs.DeleteKey("selectedRoleId");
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

        // Enters the world with the stand-in's role, runs the body, and quits the player.
        public static void InWorld(Action<PlayerLoop, GSServer, GSRole> body)
        {
            InWorld((server, role) => { }, body);
        }

        // As InWorld, with the stand-in's state set up before the login (the role's things, other roles).
        public static void InWorld(Action<GSServer, GSRole> setup, Action<PlayerLoop, GSServer, GSRole> body)
        {
            WithStandIn((server, role) =>
            {
                setup(server, role);
                PlayerLoop loop = EnterWorld(server);
                try
                {
                    body(loop, server, role);
                }
                finally
                {
                    loop.Execute("quit");
                }
            });
        }

        // Another role of the account "test", as a second player or for the stand-in's lists.
        public static GSRole OtherRole(GSServer server)
        {
            return server.Store.NewRole(server.Store.FindAccount("test"), 1, 1, UETimeUtil.GetTime());
        }

        // The main screen's menu, from its button on DlgMain.
        public static DlgMainMenu OpenMainMenu(PlayerLoop loop)
        {
            Click(loop, UIManager.Instance.GetDialog<DlgMain>()._openMainButtons);
            Assert.True(RunUntil(loop, IsShown<DlgMainMenu>));
            return UIManager.Instance.GetDialog<DlgMainMenu>();
        }
    }
}
