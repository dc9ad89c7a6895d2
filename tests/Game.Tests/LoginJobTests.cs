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
                GSAccount account = new GSAccount();
                account.name = "newcomer";
                account.password = "newcomer";
                server.Store.accounts.Add(account);
                PlayerLoop loop = Play.Login(server, account.name, account.password);
                try
                {
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgCreateRole>, 3000));
                    DlgCreateRole dlg = UIManager.Instance.GetDialog<DlgCreateRole>();
                    Play.Click(loop, dlg._profButtons[1]);
                    Play.Click(loop, dlg._genderButtons[1]);
                    Play.Click(loop, dlg._createButton);
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMain>, 3000));

                    GSRole created = Assert.Single(account.roles);
                    Assert.Equal(1, created.prof);
                    Assert.Equal(1, created.gender);
                    Assert.Equal(created.id, UEGlobal.GetHostPlayerID());
                    Assert.Contains(created.name, loop.Execute("dump"));
                }
                finally
                {
                    loop.Execute("quit");
                }
            });
        }

        [Fact]
        public void RoleList_AnEmptyCellOpensTheCreateDialog_AndBackReturnsToTheList()
        {
            Play.WithStandIn((server, role) =>
            {
                PlayerLoop loop = Play.Login(server);
                try
                {
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgSelectRole>, 3000));
                    DlgSelectRole select = UIManager.Instance.GetDialog<DlgSelectRole>();
                    Play.Click(loop, select._gridView.GetComponentsInChildren<DlgSelectRoleCell>()[1]);
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgCreateRole>));
                    Assert.False(Play.IsShown<DlgSelectRole>());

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
                Assert.True(Play.RunUntil(loop, () => UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.RECONNECT, 1000));

                Assert.True(Play.RunUntil(loop, () => UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMEGAME
                    && UEMainFrame.Get().StartGameSent && Play.IsShown<DlgMain>(), 3000));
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
                Assert.True(Play.RunUntil(loop, () => map._lineView.GetComponentsInChildren<DlgGridCell>().Length == 3));
                Assert.Contains("Line 2", loop.Execute("dump"));

                Play.Click(loop, map._lineView.GetComponentsInChildren<DlgGridCell>()[1]);
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetServerListMan().CurLineID == 2 && UEMainFrame.Get().StartGameSent
                    && Play.IsShown<DlgMain>(), 1000));
                Assert.False(Play.IsShown<DlgMap>());
                Assert.Equal("2", UIManager.Instance.GetDialog<DlgMain>()._line.text);
                Assert.Equal(role.id, UEGlobal.GetHostPlayerID());
            });
        }

        [Fact]
        public void RegisterForm_AValidFormReachesTheSdk_WhoseRefusalIsShown()
        {
            Play.AtLogin(loop =>
            {
                UIManager.Instance.CloseDialog<DlgServerSelect>();
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLogin>()._registerButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgRegisterAccount>));
                DlgRegisterAccount form = UIManager.Instance.GetDialog<DlgRegisterAccount>();
                Play.Type(loop, form._iptAccount, "newcomer01");
                Play.Type(loop, form._iptPassword1, "secret01");
                Play.Type(loop, form._iptPassword2, "secret01");
                Play.Type(loop, form._iptEmailAddr, "newcomer@example.org");
                Play.Click(loop, form._btnRegister);
                loop.RunFrames(5);

                Assert.True(Play.IsShown<DlgRegisterAccount>());
                Assert.Contains(UEGlobal.GetString("AU_ERROR_SYSTEM"), loop.Execute("dump"));
            });
        }
    }
}
