using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The start opens sessions (PollIO is static) and the game's singletons are static: one at a time.
    [Collection("Network")]
    public class StartTests
    {
        [Fact]
        public void Start_ShowsLoginDialog_AndTheLockedListLeavesLoginClosed()
        {
            Play.AtLogin(loop =>
            {
                string dump = loop.Execute("dump");
                Assert.Contains("_account", dump);
                Assert.Contains("_password", dump);
                Assert.Contains("_curServer", dump);

                // The listed server's address does not pass the server lock, so it cannot be chosen.
                UEServerMan servMan = UEGlobal.GetServerListMan();
                servMan.SetSelectID(0, 0);
                Assert.Null(servMan.SelectInfo);

                // Closing the server list shows the login again; with no server chosen its button
                // returns before the typed account is kept and the session opened.
                UIManager.Instance.CloseDialog<DlgServerSelect>();
                DlgLogin login = UIManager.Instance.GetDialog<DlgLogin>();
                PlayerPrefs.DeleteKey("userName");
                Play.Type(loop, login._account, "player1");
                Play.Type(loop, login._password, "secret1");
                Play.Click(loop, login._loginButton);
                loop.RunFrames(5);
                Assert.False(PlayerPrefs.HasKey("userName"));
                Assert.True(UEGlobal.GetSession().IsDisconnect());
                Assert.False(Play.IsShown<DlgWaitingForLogin>());
            });
        }

        [Fact]
        public void Start_LoginSelectRoleAndEnterWorld_ShowsMainDialog()
        {
            Play.InWorld((loop, server, role) =>
            {
                Assert.Equal(UEMainFrame.CLIENT_STATE.GAMEGAME, UEMainFrame.Get().ClientState);
                // The login keeps the account for the next start, never the password.
                Assert.Equal("test", PlayerPrefs.GetString("userName"));
                Assert.False(PlayerPrefs.HasKey("password"));
                Assert.Equal(role.name, UEGlobal.GetHostPlayerName());
                Assert.Equal(role.level, UEGlobal.GetHostPlayerLevel());
                string dump = loop.Execute("dump");
                Assert.Contains(role.name, dump);
            });
        }

        [Fact]
        public void LogoutBackToLogin_ClosesSessionAndShowsLoginAfterTheJump()
        {
            Play.InWorld((loop, server, role) =>
            {
                // The jump back to the login instance closes the game's dialogs; the login dialog
                // must still be there afterwards.
                UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLogin>));
                Assert.Equal(UEMainFrame.CLIENT_STATE.GAMELOGIN, UEMainFrame.Get().ClientState);
                Assert.True(UEGlobal.GetSession().IsDisconnect());
                Assert.False(Play.IsShown<DlgMain>());
            });
        }
    }
}
