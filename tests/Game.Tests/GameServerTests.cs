using LANRAREL;
using Player;
using Xunit;

namespace Game.Tests
{
    // The client's own login code against the game-server stand-in, from behind the server lock: the
    // test chooses the server by setting UEServerMan.SelectInfo.
    [Collection("Network")]
    public class GameServerTests
    {
        [Fact]
        public void WrongPasswordIsRefused()
        {
            Play.WithStandIn((server, role) =>
            {
                PlayerLoop loop = Play.Login(server, "test", "wrong");
                try
                {
                    Assert.True(Play.RunUntil(loop, () => UEGlobal.GetUIMan().GetDialog<DlgFailedToLogin>() != null, 900));
                    string shown = UEGlobal.GetUIMan().GetDialog<DlgFailedToLogin>()._reasonLabel.text;
                    Assert.Contains(UEGlobal.GetNetErrorMsg(NET_ERROR.ERR_INVALID_PASSWORD), shown);
                    Assert.Null(UEGlobal.GetHostPlayer());
                }
                finally
                {
                    loop.Execute("quit");
                }
            });
        }
    }
}
