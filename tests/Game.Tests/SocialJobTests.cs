using Player;
using Xunit;

namespace Game.Tests
{
    // The social jobs from the main dialog, on the stand-in, a second role's part played through it.
    [Collection("Network")]
    public class SocialJobTests
    {
        private static bool Shows(PlayerLoop loop, string text, int frames = 1000)
        {
            return Play.RunUntil(loop, () => loop.Execute("dump").Contains(text), frames);
        }

        private static GSRole Second(GSServer server)
        {
            GSRole role = server.Store.NewRole(server.Store.FindAccount("test"), 1, 2, UETimeUtil.GetTime());
            role.name = "Second";
            return role;
        }

        [Fact]
        public void Chat_ALineTypedShowsOnTheSenderAndOneSaidByTheOtherRole()
        {
            Play.InWorld((loop, server, role) =>
            {
                GSRole other = Second(server);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().FriendBtn);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgChatMain>()._tabView.GetCell(DlgChatMain.CHAT_TAB));
                Assert.True(Play.IsShown<DlgChatNormal>());
                DlgChatInput input = UIManager.Instance.GetDialog<DlgChatNormal>()._chatInput;
                // The chat's cooldown begins when the host's data are all in; a line sent before it
                // runs out is refused, and the user sends it again.
                for (int i = 0; i < 3 && !Shows(loop, role.name + ": hello all", 10); i++)
                {
                    loop.Execute("frames 100");
                    Play.Type(loop, input._input, "hello all");
                    Play.Click(loop, input.SendBtn);
                }
                Assert.True(Shows(loop, role.name + ": hello all"));

                Assert.Equal("said", GSConsole.Execute(server, "say " + other.name + " hi there"));
                Assert.True(Shows(loop, "Second: hi there"));
                Assert.Contains("Second: hi there", UIManager.Instance.GetDialog<DlgChatOutputMini>()._lines.text);
            });
        }
    }
}
