using System;
using System.IO;
using LANRAREL;
using LANRAREL.Rpcdata;
using Player;
using Xunit;

namespace Game.Tests
{
    // The client's own login code against the game-server stand-in, from behind the server lock: the
    // test chooses the server by setting UEServerMan.SelectInfo.
    [Collection("Network")]
    public class GameServerTests : IDisposable
    {
        private readonly string mState;
        private readonly GSServer mServer;
        private readonly PlayerLoop mLoop;

        public GameServerTests()
        {
            mState = Path.GetTempFileName();
            File.Copy(Path.Combine(AppContext.BaseDirectory, "accounts.json"), mState, true);
            mServer = new GSServer(mState);
            int port = mServer.Start(0);

            mLoop = new PlayerLoop();
            mLoop.Paced = false;
            mLoop.Start();
            // The server list is read by the time the login dialog shows.
            RunUntil(() => UIManager.Instance != null && UIManager.Instance.GetDialog<DlgLogin>() != null && UIManager.Instance.GetDialog<DlgLogin>().IsShow());
            UEServerInfo server = new UEServerInfo(new UEServerZoneInfo());
            server.ServerName = "stand-in";
            server.ServerAddress = "127.0.0.1";
            server.SetPorts(port.ToString());
            UEGlobal.GetServerListMan().SelectInfo = server;
            // With no server chosen before, the login dialog opened the server list over its login
            // part; closing the list shows it again.
            UIManager.Instance.CloseDialog<DlgServerSelect>();
        }

        public void Dispose()
        {
            mLoop.Execute("quit");
            mServer.Stop();
            File.Delete(mState);
        }

        private bool RunUntil(Func<bool> done, int maxFrames = 900)
        {
            // Unpaced frames; the short wait gives the network threads their time.
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                mLoop.RunFrames(1);
                System.Threading.Thread.Sleep(2);
            }
            return done();
        }

        private static string PathOf(UnityEngine.Component comp)
        {
            string path = comp.transform.name;
            for (UnityEngine.Transform t = comp.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
            }
            return path;
        }

        // Types the account and password into the login dialog and presses its login button.
        private void Login(string account, string password)
        {
            DlgLogin login = UIManager.Instance.GetDialog<DlgLogin>();
            mLoop.Execute("type " + PathOf(login._account) + " " + account);
            mLoop.Execute("type " + PathOf(login._password) + " " + password);
            mLoop.Execute("click " + PathOf(login._loginButton));
        }

        [Fact]
        public void LoginCreateRoleAndEnterWorld()
        {
            Login("test", "test");
            Assert.True(RunUntil(() => UEGlobal.GetUIMan().GetDialog<DlgCreateRole>() != null));
            Assert.Empty(UELogin.Get().GetRoleInfos());

            CreateRoleInfo info = new CreateRoleInfo();
            info.gender = 0;
            info.prof = 1;
            UEC2SDlv.CreateRole(info);

            // The host player has no level until SELF_INFO brings the role's.
            Assert.True(RunUntil(() => UEGlobal.GetHostPlayerLevel() > 0, 3000));
            GSRole role = mServer.Store.FindAccount("test").roles[0];
            Assert.Equal(role.id, UEGlobal.GetHostPlayerID());
            Assert.Equal(role.level, UEGlobal.GetHostPlayerLevel());
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Login("test", "wrong");
            Assert.True(RunUntil(() => UEGlobal.GetUIMan().GetDialog<DlgFailedToLogin>() != null));
            string shown = UEGlobal.GetUIMan().GetDialog<DlgFailedToLogin>()._reasonLabel.text;
            Assert.Contains(UEGlobal.GetNetErrorMsg(NET_ERROR.ERR_INVALID_PASSWORD), shown);
            Assert.Null(UEGlobal.GetHostPlayer());
        }
    }
}
