using System;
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

        private static GSRole Second(GSServer server, string name = "Second")
        {
            GSRole role = server.Store.NewRole(server.Store.FindAccount("test"), 1, 2, UETimeUtil.GetTime());
            role.name = name;
            return role;
        }

        // Enters the world once the stand-in's state is set up for the role.
        private static void InWorld(Action<GSServer, GSRole> setup, Action<PlayerLoop, GSServer, GSRole> body)
        {
            Play.WithStandIn((server, role) =>
            {
                setup(server, role);
                PlayerLoop loop = Play.EnterWorld(server);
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

        [Fact]
        public void Friends_AddByNameRemoveBlackListAndUnBlackList_AndFoesShow()
        {
            InWorld((server, role) => role.foes.Add(Second(server, "Third").id), (loop, server, role) =>
            {
                GSRole other = Second(server);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().FriendBtn);
                DlgChatFriend friends = UIManager.Instance.GetDialog<DlgChatFriend>();
                Assert.True(Play.IsShown<DlgChatFriend>());
                Play.Type(loop, friends._nameInput, "Second");
                Play.Click(loop, friends.AddBtn);
                Assert.True(Play.RunUntil(loop, () => friends._friendView.GetCellCount() == 1));
                Assert.True(Shows(loop, "label=\"Second\""));
                Assert.Contains(other.id, role.friends);

                Play.Click(loop, friends._friendView.GetCell(0));
                Play.Click(loop, friends.DelBtn);
                Assert.True(Play.RunUntil(loop, () => friends._friendView.GetCellCount() == 0));
                Assert.Empty(role.friends);

                Play.Click(loop, friends.AddBtn);
                Assert.True(Play.RunUntil(loop, () => friends._friendView.GetCellCount() == 1));
                Play.Click(loop, friends._friendView.GetCell(0));
                Play.Click(loop, friends.BlackBtn);
                Assert.True(Play.RunUntil(loop, () => friends._friendView.GetCellCount() == 0));
                Play.Click(loop, friends.BlackListBtn);
                DlgChatBlack black = UIManager.Instance.GetDialog<DlgChatBlack>();
                Assert.True(Play.RunUntil(loop, () => black.IsShow() && black._blackView.GetCellCount() == 1));
                Assert.Equal(new long[] { other.id }, role.black_list);

                Play.Click(loop, black._blackView.GetCell(0));
                Play.Click(loop, black.RemoveBtn);
                Assert.True(Play.RunUntil(loop, () => black._blackView.GetCellCount() == 0));
                Assert.Empty(role.black_list);

                Play.Click(loop, black.transform.Find(DlgPanel.BACK_BUTTON_NAME));
                Play.Click(loop, friends.FoeBtn);
                Assert.True(Play.IsShown<DlgChatFoe>());
                Assert.True(Shows(loop, "label=\"Third\""));
            });
        }

        [Fact]
        public void Mail_TheWelcomeMailIsReadAndItsAttachmentTakenIntoThePack()
        {
            Play.InWorld((loop, server, role) =>
            {
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().MailBtn);
                DlgChatMail mails = UIManager.Instance.GetDialog<DlgChatMail>();
                Assert.True(Play.RunUntil(loop, () => mails.IsShow() && mails._mailView.GetCellCount() == 1));
                Play.Click(loop, mails._mailView.GetCell(0));
                Assert.True(Play.IsShown<DlgSystemMail>());
                Assert.True(Shows(loop, "A gift for your first steps is attached."));
                Assert.True(Shows(loop, "label=\"Enhance Stone\""));

                Play.Click(loop, UIManager.Instance.GetDialog<DlgSystemMail>().GetAttachBtn);
                Assert.True(Shows(loop, "The attachment is in your pack."));
                Assert.False(Play.IsShown<DlgSystemMail>());
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPackSet().GetPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemTotalNum(5001) == 5));
                Assert.Equal(0, role.mails[0].attach_tid);
            });
        }
    }
}
