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
            mState = Play.CopyOfAccounts();
            mServer = new GSServer(mState);
            mLoop = Play.BehindTheLock(mServer);
        }

        public void Dispose()
        {
            mLoop.Execute("quit");
            mServer.Stop();
            File.Delete(mState);
        }

        private bool RunUntil(Func<bool> done, int maxFrames = 900)
        {
            return Play.RunUntil(mLoop, done, maxFrames);
        }

        // Types the account and password into the login dialog and presses its login button.
        private void Login(string account, string password)
        {
            DlgLogin login = UIManager.Instance.GetDialog<DlgLogin>();
            mLoop.Execute("type " + Play.PathOf(login._account) + " " + account);
            mLoop.Execute("type " + Play.PathOf(login._password) + " " + password);
            mLoop.Execute("click " + Play.PathOf(login._loginButton));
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
