/*
 * Runs the game client's social dialogs (chat, friends, mail, team, marriage and league) against
 * an in-process game server, one xUnit fact per job. Each fact goes through Play.InWorld, whose
 * optional first delegate seeds the server's store or the host role before login and whose second
 * delegate runs once the host is in the world. The host is driven through the PlayerLoop:
 * Play.Click and Play.Type act on dialogs, "frames N" advances time, and "dump" returns the
 * visible UI text that most checks search. A further player is a Bot on its own connection, which
 * sends protocol messages and Waits for those sent to it. Results are checked on both sides, in
 * the client's dialogs and in server.Store. The "Network" collection keeps xUnit from running
 * these facts in parallel with other classes of the same collection.
 */
using System;
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.IO;
using Player;
using Xunit;

namespace Game.Tests
{
    // The social jobs from the main dialog, on the stand-in, a second role's part played through it.
    [Collection("Network")]
    public class SocialJobTests
    {
        /// <summary>
        /// Polls the dump through Play.RunUntil until it contains text, for at most frames frames
        /// (1000 by default), and returns false if the text never appears. Callers wrap it in
        /// Assert.True; the chat retry loop passes 10 so that each probe costs few frames.
        /// </summary>
        private static bool Shows(PlayerLoop loop, string text, int frames = 1000)
        {
            return Play.RunUntil(loop, () => loop.Execute("dump").Contains(text), frames);
        }

        /// <summary>
        /// Takes a further role from Play.OtherRole and names it before returning it. Many checks
        /// match the default literally ("Second: hi there", "label=\"Second\""), so changing the
        /// default breaks them.
        /// </summary>
        private static GSRole Second(GSServer server, string name = "Second")
        {
            GSRole role = Play.OtherRole(server);
            role.name = name;
            return role;
        }

        // The league "Lions", led by the chairman, its only member so far.
        private static GSLeague Lions(GSServer server, GSRole chairman)
        {
            // The id is taken from next_league_id with a post-increment, so this league gets the
            // counter's current value and any league created later starts from the next one. The
            // chairman is recorded by id only.
            GSLeague lions = new GSLeague { id = server.Store.next_league_id++, name = "Lions", announce = string.Empty, level = 1, chairman = chairman.id };
            // The chairman must also be in members. Tests that compare the members list expect him
            // first, for example { role.id, first.id }.
            lions.members.Add(chairman.id);
            // Callers add members, activities or rights to the returned object after it is stored,
            // so the changes they make are the ones the server sees.
            server.Store.leagues.Add(lions);
            return lions;
        }

        [Fact]
        public void Chat_ABanFromChatIsToldAndLeavesThePlayerInTheWorld()
        {
            Play.InWorld((loop, server, role) =>
            {
                // Builds a talk ban of 600 seconds created at the client's own server-time clock,
                // so no time has passed when it arrives.
                AnnounceForbidInfo ban = new AnnounceForbidInfo();
                ban.forbid.type = (byte)Forbid.FORBID_TYPE.FBD_FORBID_TALK;
                ban.forbid.time = 600;
                ban.forbid.create_time = UEGlobal.GetGame().GetServGMTTime();
                // Sent only to the host's role id.
                server.SendTo(new long[] { role.id }, ban);
                // 600 seconds with nothing elapsed reads as 600 / 60 = 10 minutes left. The notice
                // comes through the notify label.
                Assert.True(Shows(loop, "_notifyLabel  label=\"Chat banned,10 minutes left\""));
                // The ban is a notice only: no message box opens and the session stays connected.
                Assert.False(Play.IsShown<DlgMsgBox>());
                Assert.True(UEGlobal.GetSession().Connected);
            });
        }

        [Fact]
        public void Chat_ALineTypedByOnePlayerShowsOnBoth()
        {
            Play.InWorld((loop, server, role) =>
            {
                // The second player exists on the server before his bot connects on the next line.
                GSRole other = Second(server);
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other);
                // The friend button opens the chat main dialog, and its chat tab shows the normal
                // chat, which holds the input checked below.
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
                // A last wait with the full default of 1000 frames gives the final send time to
                // appear.
                Assert.True(Shows(loop, role.name + ": hello all"));
                // The bot hears the host's line as a WorldChat carrying the host's role id. Its
                // msg is a marshalled string and is unmarshalled before comparing.
                WorldChat heard = bot.Wait<WorldChat>(c => c.roleid == role.id);
                Assert.Equal("hello all", UEDataUtil.UnmarshalString(heard.msg));

                // A world-channel PublicChat from the bot. The host shows it under the bot role's
                // name, "Second".
                PublicChat said = new PublicChat();
                said.channel = (byte)UENetDef.ChatChannel.WORLD;
                said.msg = UEDataUtil.MarshalString("hi there");
                bot.Send(said);
                Assert.True(Shows(loop, "Second: hi there"));
                // The same line must also reach the mini chat output on the main screen.
                Assert.Contains("Second: hi there", UIManager.Instance.GetDialog<DlgChatOutputMini>()._lines.text);

                // His line is reported from its cell: he goes onto the host's black list.
                DlgScrollView lines = UIManager.Instance.GetDialog<DlgChatNormal>()._msgView;
                // The last cell is the newest line, which is his. Button component 2 of that cell
                // is the report button.
                Play.Click(loop, lines.GetCell(lines.GetCellCount() - 1).GetCellComponent<DlgButton>(2));
                Assert.True(Shows(loop, "The report has been sent."));
                // The report is checked on the server role's black list, not only in the UI.
                Assert.Contains(other.id, role.black_list);

                // His voice message shows as a voice item with its length.
                UELinkVoice voice = new UELinkVoice();
                // CreateContent must run before GetText so that the text carries this path and the
                // duration of 3.
                voice.filePath = "voice-1";
                voice.duration = 3;
                voice.CreateContent();
                // The same PublicChat is reused, keeping its world channel and taking the voice
                // text as its new msg.
                said.msg = UEDataUtil.MarshalString(voice.GetText());
                bot.Send(said);
                // The voice item's label shows its duration, 3.
                Assert.True(Shows(loop, "label=\"3\"\""));
            });
        }

        [Fact]
        public void Chat_ASystemLineShowsWithNoLeadingColon()
        {
            // The first delegate gives the host 1000 money before login so that the red packet can
            // be paid for.
            Play.InWorld((server, role) => role.money = 1000, (loop, server, role) =>
            {
                // The world's line of a red packet sent from the chat is a system line.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().FriendBtn);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgChatMain>()._tabView.GetCell(DlgChatMain.CHAT_TAB));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgChatNormal>()._chatInput.RedPacketBtn);
                DlgRedPacketMain main = UIManager.Instance.GetDialog<DlgRedPacketMain>();
                Play.Click(loop, main._gridViewTab.GetCell((int)DlgRedPacketMain.RedPacketTab.SEND));
                // A "click" command returns an empty string when it finds and clicks its path, so
                // the equality checks that each button exists.
                Assert.Equal(string.Empty, loop.Execute("click UIRoot/DlgRedPacketSend/AddAwardSumBtn"));
                Assert.Equal(string.Empty, loop.Execute("click UIRoot/DlgRedPacketSend/SendButton"));
                // The send asks for confirmation in a message box, and OK confirms it.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMsgBox>()._okButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgRedPacketSendSuccess>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgRedPacketSendSuccess>().sureBtn);
                // Closing the red-packet main dialog returns to the chat, where the system line is
                // read.
                Play.Click(loop, main.transform.Find(DlgPanel.BACK_BUTTON_NAME));

                // The expected line starts with the host's name, with no speaker prefix in front
                // of it.
                string line = role.name + " sent a red packet of 200 gold.";
                Assert.True(Shows(loop, "label=\"" + line));
                // A player's line would read "name: text", so the absence of ": " before the line
                // shows that it is a system line.
                Assert.DoesNotContain(": " + line, loop.Execute("dump"));
                // The mini output's text must begin with the line itself, again with no speaker
                // prefix.
                Assert.StartsWith(line, UIManager.Instance.GetDialog<DlgChatOutputMini>()._lines.text);
            });
        }

        [Fact]
        public void Friends_AddByNameRemoveBlackListAndUnBlackList_AndFoesShow()
        {
            // Before login a role named "Third" is created and put on the host's foes, for the foe
            // list checked at the end.
            Play.InWorld((server, role) => role.foes.Add(Second(server, "Third").id), (loop, server, role) =>
            {
                GSRole other = Second(server);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().FriendBtn);
                DlgChatFriend friends = UIManager.Instance.GetDialog<DlgChatFriend>();
                Assert.True(Play.IsShown<DlgChatFriend>());
                // Adding the host's own name is refused with a message, and nothing is added.
                Play.Type(loop, friends._nameInput, role.name);
                Play.Click(loop, friends.AddBtn);
                Assert.True(Shows(loop, "You cannot add yourself as a friend."));
                Play.Type(loop, friends._nameInput, "Second");
                Play.Click(loop, friends.AddBtn);
                // The add by name is checked in the friend view (one cell labelled Second) and in
                // the server role's friends.
                Assert.True(Play.RunUntil(loop, () => friends._friendView.GetCellCount() == 1));
                Assert.True(Shows(loop, "label=\"Second\""));
                Assert.Contains(other.id, role.friends);

                // Selecting the only cell and deleting it empties both the view and the server's
                // list.
                Play.Click(loop, friends._friendView.GetCell(0));
                Play.Click(loop, friends.DelBtn);
                Assert.True(Play.RunUntil(loop, () => friends._friendView.GetCellCount() == 0));
                Assert.Empty(role.friends);

                // The name input still holds "Second" from the add above, so this click adds him
                // again without typing.
                Play.Click(loop, friends.AddBtn);
                Assert.True(Play.RunUntil(loop, () => friends._friendView.GetCellCount() == 1));
                Play.Click(loop, friends._friendView.GetCell(0));
                // Blacklisting the selected friend takes him out of the friend view.
                Play.Click(loop, friends.BlackBtn);
                Assert.True(Play.RunUntil(loop, () => friends._friendView.GetCellCount() == 0));
                Play.Click(loop, friends.BlackListBtn);
                DlgChatBlack black = UIManager.Instance.GetDialog<DlgChatBlack>();
                // The black list dialog loads its cells after it opens, so both its visibility and
                // its count are polled.
                Assert.True(Play.RunUntil(loop, () => black.IsShow() && black._blackView.GetCellCount() == 1));
                // The server's black list holds exactly his id.
                Assert.Equal(new long[] { other.id }, role.black_list);

                Play.Click(loop, black._blackView.GetCell(0));
                // Removing him from the black list empties it on both sides.
                Play.Click(loop, black.RemoveBtn);
                Assert.True(Play.RunUntil(loop, () => black._blackView.GetCellCount() == 0));
                Assert.Empty(role.black_list);

                // Back to the friend dialog, whose foe button lists the foe added before login.
                Play.Click(loop, black.transform.Find(DlgPanel.BACK_BUTTON_NAME));
                Play.Click(loop, friends.FoeBtn);
                Assert.True(Play.IsShown<DlgChatFoe>());
                Assert.True(Shows(loop, "label=\"Third\""));
            });
        }

        [Fact]
        public void Friends_ALineToAnOfflineFriendWaitsForHisLogin_AndHisLoginShows()
        {
            // Set by the setup delegate so that the in-world delegate can connect a bot for the
            // same role later.
            GSRole other = null;
            // The friendship exists before login, while his bot is not yet connected, so the host
            // starts with him offline.
            Play.InWorld((server, role) => role.friends.Add((other = Second(server)).id), (loop, server, role) =>
            {
                // The friend manager fills after entry into the world, and the view is read only
                // once it holds him.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetFriendMan().GetFriendCount() == 1));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().FriendBtn);
                DlgChatFriend friends = UIManager.Instance.GetDialog<DlgChatFriend>();
                // Sprite component 2 of his cell is active only while he is shown online.
                Func<bool> online = () => friends._friendView.GetCell(0).GetCellComponent<UISprite>(2).gameObject.activeSelf;
                Assert.False(online());
                Play.Click(loop, friends._friendView.GetCell(0));
                // A line to an offline friend shows at once in the host's own talk.
                Play.Type(loop, friends._chatInput, "see you");
                Play.Click(loop, friends.SendBtn);
                Assert.True(Shows(loop, role.name + ": see you"));

                // He comes in; the host sees him online, then hears him.
                using (Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other))
                {
                    Assert.True(Play.RunUntil(loop, online));
                    // His login is announced to the host as a notice naming him.
                    Assert.True(Shows(loop, "Your friend Second is online."));
                    // A private chat addressed to the host's role id shows under his name.
                    PrivateChat answer = new PrivateChat();
                    answer.dst_roleid = role.id;
                    answer.msg = UEDataUtil.MarshalString("back now");
                    bot.Send(answer);
                    Assert.True(Shows(loop, "Second: back now"));
                }
            });
        }

        [Fact]
        public void Friends_TheLinesKeptShowInHisTalkAfterTheHostsLogin_AndTheRecentContactsListWhomHeTalkedWith()
        {
            Play.InWorld((server, role) =>
            {
                // Only the unread message (time 3) has read unset, so the host has one unread line
                // from him.
                GSRole other = Second(server);
                role.friends.Add(other.id);
                role.messages.Add(new GSMessage { sender = other.id, text = "old news", time = 1, read = true });
                // The host's own earlier line is kept in the receiver's messages with the host as
                // sender. It shows in the talk between the two lines from him.
                other.messages.Add(new GSMessage { sender = role.id, text = "thanks", time = 2, read = true });
                role.messages.Add(new GSMessage { sender = other.id, text = "where are you", time = 3 });
                // A line from the host to a role that is not a friend makes that role a recent
                // contact.
                Second(server, "Third").messages.Add(new GSMessage { sender = role.id, text = "hi", time = 4, read = true });
            }, (loop, server, role) =>
            {
                DlgMain main = UIManager.Instance.GetDialog<DlgMain>();
                // Waits for both the new-message flag on the main dialog and the friend list,
                // since they may come in either order.
                Assert.True(Play.RunUntil(loop, () => main.NewMsgFlag.activeSelf && UEGlobal.GetFriendMan().GetFriendCount() == 1));
                Play.Click(loop, main.FriendBtn);
                DlgChatFriend friends = UIManager.Instance.GetDialog<DlgChatFriend>();
                // Label 3 of his cell is the unread count, 1 from the one unread message.
                Assert.True(Play.Shows(loop, friends._friendView.GetCell(0).GetCellComponent<UILabel>(3), "1"));
                Play.Click(loop, friends._friendView.GetCell(0));
                // His talk gathers the 3 lines between the two roles from both roles' stores. The
                // line to Third stays out of it.
                Assert.True(Play.RunUntil(loop, () => friends._msgView.GetCellCount() == 3));
                string dump = loop.Execute("dump");
                // The lines show in time order 1, 2, 3: his "old news", the host's "thanks", his
                // "where are you".
                Assert.True(dump.IndexOf("Second: old news") < dump.IndexOf(role.name + ": thanks")
                    && dump.IndexOf(role.name + ": thanks") < dump.IndexOf("Second: where are you"));
                // Opening his talk marks every line to the host read on the server.
                Assert.True(role.messages.TrueForAll(m => m.read));

                // The recent-contacts list shows one entry, Third, who was only written to.
                Play.Click(loop, friends.TempBtn);
                DlgChatTempFriend temps = UIManager.Instance.GetDialog<DlgChatTempFriend>();
                Assert.True(Play.RunUntil(loop, () => temps.IsShow() && temps._tempView.GetCellCount() == 1));
                Assert.True(Shows(loop, "label=\"Third\""));
            });
        }

        [Fact]
        public void Refusals_AnUnknownFriendsNameAndATakenLeagueNameReadTheirReasons()
        {
            // A league named "Lions" exists before login, so creating another of that name is
            // refused.
            Play.InWorld((server, role) => server.Store.leagues.Add(new GSLeague { id = 1, name = "Lions", level = 1 }), (loop, server, role) =>
            {
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().FriendBtn);
                DlgChatFriend friends = UIManager.Instance.GetDialog<DlgChatFriend>();
                // An unknown name is refused with its reason, and the friends list stays empty.
                Play.Type(loop, friends._nameInput, "Nobody");
                Play.Click(loop, friends.AddBtn);
                Assert.True(Shows(loop, "No character has this name."));
                Assert.Empty(role.friends);
                Play.Click(loop, friends.transform.Find(DlgPanel.BACK_BUTTON_NAME));

                // A host with no league goes from the main menu's league button to the
                // join-or-create dialog.
                Play.Click(loop, Play.OpenMainMenu(loop).ButtonLeague);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeagueJoinOrCreate>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLeagueJoinOrCreate>()._createButton);
                DlgLeagueCreate create = UIManager.Instance.GetDialog<DlgLeagueCreate>();
                Play.Type(loop, create._nameInput, "Lions");
                Play.Click(loop, create._createButton);
                // The taken name's reason shows, and the store still holds only the seeded league.
                Assert.True(Shows(loop, "This name is taken."));
                Assert.Single(server.Store.leagues);
            });
        }

        [Fact]
        public void Mail_AKeptMailIsReadAndItsAttachmentTakenIntoThePack()
        {
            // The mail id is next_mail_id after pre-increment. It carries 5 of item 5001 as its
            // attachment.
            Play.InWorld((server, role) => role.mails.Add(new GSMail { id = ++role.next_mail_id, sender_name = "System", title = "Welcome",
                context = "A gift for your first steps is attached.", attach_tid = 5001, attach_count = 5 }), (loop, server, role) =>
            {
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().MailBtn);
                DlgChatMail mails = UIManager.Instance.GetDialog<DlgChatMail>();
                // The mail list fills after the dialog opens, so the count is polled.
                Assert.True(Play.RunUntil(loop, () => mails.IsShow() && mails._mailView.GetCellCount() == 1));
                // Opening the mail shows the system-mail dialog with the text and the attachment's
                // item name.
                Play.Click(loop, mails._mailView.GetCell(0));
                Assert.True(Play.IsShown<DlgSystemMail>());
                Assert.True(Shows(loop, "A gift for your first steps is attached."));
                Assert.True(Shows(loop, "label=\"Enhance Stone\""));

                // Taking the attachment closes the mail dialog and shows a notice.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgSystemMail>().GetAttachBtn);
                Assert.True(Shows(loop, "The attachment is in your pack."));
                Assert.False(Play.IsShown<DlgSystemMail>());
                // The normal pack's total of 5001 reaches the attached 5.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPackSet().GetPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemTotalNum(5001) == 5));
                // The server clears the mail's attachment id once it is taken.
                Assert.Equal(0, role.mails[0].attach_tid);
            });
        }

        // A mail of the second player's, as his mail window sends it.
        internal static void SendMail(Bot bot, GSRole from, GSRole to, string title)
        {
            // Builds the mail as the bot's player would send it. Title and body are marshalled
            // strings, and the body is always "See you soon.".
            PlayerSendMail mail = new PlayerSendMail();
            mail.roleid = from.id;
            mail.receiver = to.id;
            mail.title = UEDataUtil.MarshalString(title);
            mail.context = UEDataUtil.MarshalString("See you soon.");
            mail.attach_obj_pos = -1;
            bot.Send(mail);
            // The predicate takes the first PlayerSendMail_Re the bot gets, and its retcode must
            // be 0.
            Assert.Equal(0, bot.Wait<PlayerSendMail_Re>(r => true).retcode);
        }

        [Fact]
        public void Mail_ANewRolesListHoldsOnlyTheMailSentToIt_AndOneHeWritesReachesItsReceiverOrIsRefusedForNobody()
        {
            Play.InWorld((loop, server, role) =>
            {
                GSRole other = Second(server);
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().FriendBtn);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgChatMain>()._tabView.GetCell(DlgChatMain.MAIL_TAB));
                DlgChatMail mails = UIManager.Instance.GetDialog<DlgChatMail>();
                // The mail dialog is waited for, then 50 more frames run before the count is read,
                // so a list that came late would already have shown.
                Assert.True(Play.RunUntil(loop, mails.IsShow));
                loop.Execute("frames 50");
                // A new role's mail list starts empty.
                Assert.Equal(0, mails._mailView.GetCellCount());

                // The bot's mail to the host must show as one cell with its title and be kept in
                // the host role's mails.
                SendMail(bot, other, role, "Hello");
                Assert.True(Play.RunUntil(loop, () => mails._mailView.GetCellCount() == 1));
                Assert.True(Shows(loop, "label=\"Hello\""));
                Assert.Single(role.mails);

                // The host writes back: first to nobody, which is refused and leaves the window open.
                Play.Click(loop, mails.WriteBtn);
                Assert.True(Play.IsShown<DlgMailEdit>());
                DlgMailEdit edit = UIManager.Instance.GetDialog<DlgMailEdit>();
                Play.Type(loop, edit._titleInput, "Hi");
                Play.Type(loop, edit._contentInput, "Thanks for the mail.");
                // A send with the receiver empty is refused with the unknown-name reason, and the
                // edit window stays open with its text.
                Play.Click(loop, edit.SendBtn);
                Assert.True(Shows(loop, "No character has this name."));
                Assert.True(Play.IsShown<DlgMailEdit>());
                // With his name typed, the same title and body are sent, and the window closes on
                // success.
                Play.Type(loop, edit._receiverInput, other.name);
                Play.Click(loop, edit.SendBtn);
                Assert.True(Shows(loop, "Mail sent."));
                Assert.False(Play.IsShown<DlgMailEdit>());
                // The receiver's bot is told of the new mail by id. The id is his first stored
                // mail, whose body is the host's text.
                AnnounceNewMail told = bot.Wait<AnnounceNewMail>(a => true);
                Assert.Equal(other.mails[0].id, told.mail_ids[0]);
                Assert.Equal("Thanks for the mail.", other.mails[0].context);
            });
        }

        [Fact]
        public void Team_TheHostRefusesAnApplicantInvitesHimHandsHimTheTeamLeavesAndAppliesToHim_AndSeesHisNewName()
        {
            Play.InWorld((loop, server, role) =>
            {
                GSRole other = Second(server);
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other);
                // The other applies to the host, who is asked and refuses.
                TeamApply apply = new TeamApply();
                // The bot applies to join the host's team, and the host is asked in the invite
                // message dialog.
                apply.applyer_id = other.id;
                apply.dest_role_id = role.id;
                bot.Send(apply);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgInviteMessage>));
                Assert.True(Shows(loop, "label=\"Second asks to join your team.\""));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgInviteMessage>()._refuseButton);
                // The refusal reaches the applicant as retcode 102.
                Assert.Equal(102, bot.Wait<TeamApply_Re>(r => r.applyer_id == other.id).retcode);

                // The team button opens the team-mate dialog. Its invite button lists the players
                // nearby.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().TeamBtn);
                DlgTeamMate team = UIManager.Instance.GetDialog<DlgTeamMate>();
                Assert.True(team.IsShow());
                Play.Click(loop, team.InviteBtn);
                DlgTeamNearPlayer near = UIManager.Instance.GetDialog<DlgTeamNearPlayer>();
                // Waits until the nearby list holds exactly one player labelled Second, then
                // selects and invites him.
                Assert.True(Play.RunUntil(loop, () => near._playerView.GetCellCount() == 1 && Play.Shows(loop, near._playerView.GetCell(0).GetCellComponent<UILabel>(0), "Second")));
                Play.Click(loop, near._playerView.GetCell(0));
                Play.Click(loop, near.InviteBtn);

                // The other player accepts the invite the stand-in brings him.
                Rpc invite = bot.Wait<Rpc>(r => r.getProtocolType() == 606);
                Assert.Equal(role.id, ((LANRAREL.Rpcdata.TeamInviteRqstReq)invite.GetArgument()).inviter_id);
                bot.Send(new GSRpc(606, 1, new LANRAREL.Rpcdata.TeamInviteRqstRes()));
                // The team then has two members on the host's side, and the bot's team list notice
                // also holds two.
                Assert.True(Play.RunUntil(loop, () => team._memberView.GetCellCount() == 2));
                Assert.True(Shows(loop, "label=\"Second\""));
                Assert.NotNull(bot.Wait<TeamListNotify>(l => l.members.Count == 2));

                // The leader hands the team to the member chosen; the mark moves to him.
                Play.Click(loop, team._memberView.GetCell(1));
                Play.Click(loop, team.AbdicateBtn);
                Assert.NotNull(bot.Wait<TeamAbdicate_Re>(a => a.new_leader_id == other.id));
                // On the host the abdicate button hides and sprite 2 of his cell, the leader mark,
                // shows. The store agrees.
                Assert.True(Play.RunUntil(loop, () => !team.AbdicateBtn.gameObject.activeSelf
                    && team._memberView.GetCell(1).GetCellComponent<UISprite>(2).gameObject.activeSelf));
                Assert.Equal(other.id, server.Store.teams[0].leader);

                // When the host leaves, his view empties, the bot hears who left, and the store
                // holds no team.
                Play.Click(loop, team.LeaveBtn);
                Assert.True(Play.RunUntil(loop, () => team._memberView.GetCellCount() == 0));
                Assert.NotNull(bot.Wait<TeamLeave_Re>(l => l.leaver_id == role.id));
                Assert.Empty(server.Store.teams);

                // Out of it, the host applies to the other: refused once, then let in to his team.
                for (int answer = 1; answer >= 0; answer--)
                {
                    // The nearby-player dialog from the invite step is still open with his cell
                    // selected, so its apply button applies to him.
                    Play.Click(loop, near.ApplyBtn);
                    // Each application reaches the bot as an Rpc of type 605 naming the host as
                    // applicant.
                    Rpc ask = bot.Wait<Rpc>(r => r.getProtocolType() == 605);
                    Assert.Equal(role.id, ((LANRAREL.Rpcdata.TeamApplyRqstReq)ask.GetArgument()).applyer_id);
                    LANRAREL.Rpcdata.TeamApplyRqstRes res = new LANRAREL.Rpcdata.TeamApplyRqstRes();
                    res.retcode = answer;
                    bot.Send(new GSRpc(605, 1, res));
                    Assert.True(answer == 0 || Shows(loop, "Your request to join was refused."));
                }
                // After acceptance the team has two members, the leader mark is on cell 0 (the
                // other), and the new team is the store's only one.
                Assert.True(Play.RunUntil(loop, () => team._memberView.GetCellCount() == 2
                    && team._memberView.GetCell(0).GetCellComponent<UISprite>(2).gameObject.activeSelf));
                Assert.Equal(other.id, server.Store.teams[0].leader);

                // The other player renames: the open list of the players nearby names him anew.
                RenameRole rename = new RenameRole();
                rename.roleid = other.id;
                rename.new_name = UEDataUtil.MarshalString("Third");
                bot.Send(rename);
                Assert.NotNull(bot.Wait<RenameRole_Re>(r => r.retcode == 0));
                // The nearby list still has one player, now labelled with the new name.
                Assert.True(Play.RunUntil(loop, () => near._playerView.GetCellCount() == 1 && Play.Shows(loop, near._playerView.GetCell(0).GetCellComponent<UILabel>(0), "Third")));
            });
        }

        [Fact]
        public void Team_AMatesLineNoticeUnderATeamNotKnownHereStillMarksHimOffline()
        {
            // Set in setup so that both the lookup below and the notice can name the mate.
            GSRole mate = null;
            Play.InWorld((server, role) =>
            {
                mate = Second(server);
                // Team 1 exists before login with the host leading and the mate as a member.
                server.Store.teams.Add(new GSTeam { id = 1, leader = role.id, members = { role.id, mate.id } });
            }, (loop, server, role) =>
            {
                // Looks the mate up in the client's team 1. The null-conditional gives null while
                // the client does not have the team yet.
                Func<LANRAREL.Rpcdata.TeamMember> known = () => UEGlobal.GetTeamMan().GetTeam(1, false)?.GetMemberById(mate.id);
                // Waits until the client knows the team and shows the mate on a nonzero line.
                Assert.True(Play.RunUntil(loop, () => known() != null && known().line_id != 0));
                TeamLineNotify offline = new TeamLineNotify();
                offline.team_id = 2;
                offline.roleid = mate.id;
                offline.line_id = 0;
                server.SendTo(new[] { role.id }, offline);
                Assert.True(Play.RunUntil(loop, () => known().line_id == 0));
            });
        }

        [Fact]
        public void Marriage_AnEngagementAndAWeddingBegunOnTheConsoleAreAnsweredAndTheCoupleShowsOnBoth_AndTheProposerHearsANo()
        {
            Play.InWorld((loop, server, role) =>
            {
                GSRole other = Second(server);
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other);
                // The host's proposal: the other says no, and the host is told.
                Refused(loop, bot, server, "engage " + role.name + " Second", 872, new LANRAREL.Rpcdata.GetEngagedNotifyRes { retcode = 1 });
                // The console line is "engage <proposer> <target>" and answers "asked <target>".
                // Here Second proposes to the host.
                Assert.Equal("asked " + role.name, GSConsole.Execute(server, "engage Second " + role.name));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMarryEngaged>));
                DlgMarryEngaged engaged = UIManager.Instance.GetDialog<DlgMarryEngaged>();
                Play.Click(loop, engaged._yesButton);

                // The answer closes the dialog; the couple's info opens it again with the partner.
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgMarryEngaged>()
                    && UIManager.Instance.GetDialog<DlgMarryEngaged>()._successMark.gameObject.activeSelf));
                Assert.True(Shows(loop, "label=\"Second\""));
                // The host's spouse id is the other's role id.
                Assert.Equal(other.id, UEGlobal.GetHostPlayer().SpouseId);
                // The other's client gets the couple info with the host as husband and the
                // engagement state.
                SyncCoupleInfoToClient couple = bot.Wait<SyncCoupleInfoToClient>(c => c.roleid == other.id);
                Assert.Equal(role.id, couple.member.husband);
                Assert.Equal((sbyte)UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT, couple.member.marry_status);

                // The host's wedding: the other says no, and the host is told.
                Refused(loop, bot, server, "marry " + role.name + " Second", 884, new LANRAREL.Rpcdata.GetMarriedNotifyRes { retcode = 1 });
                Assert.Equal((sbyte)UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT, server.Store.CoupleOf(role.id).status);

                // The wedding: answered yes, the couple rides in its parade.
                Assert.Equal("asked " + role.name, GSConsole.Execute(server, "marry Second " + role.name));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMarriageOpenReady>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMarriageOpenReady>()._yesButton);
                Assert.True(Shows(loop, "You are married."));
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPlayer().IsInParade()));
            });
        }

        // The console's proposal from the host, which the other player refuses: the host reads why.
        private static void Refused(PlayerLoop loop, Bot bot, GSServer server, string line, int type, LANRAREL.Common.MarshalData no)
        {
            // Runs the console line and requires that Second is the one asked.
            Assert.Equal("asked Second", GSConsole.Execute(server, line));
            // The bot waits for the request of the given type and answers it with the refusal data
            // passed in.
            Assert.NotNull(bot.Wait<Rpc>(r => r.getProtocolType() == type));
            bot.Send(new GSRpc(type, 1, no));
            // The refusal's notice must show.
            Assert.True(Shows(loop, "The other player said no."));
            // Then it must be gone, within 3000 frames, so that the caller's next Shows cannot
            // match a leftover notice.
            Assert.True(Play.RunUntil(loop, () => !loop.Execute("dump").Contains("The other player said no."), 3000));
        }

        // Proposed to by a role out of sight, the host sees his name and says yes.
        private static void Engage(PlayerLoop loop, GSServer server, GSRole role)
        {
            // Second, whose bot is not connected, proposes to the host through the console, and
            // the dialog shows his name.
            Assert.Equal("asked " + role.name, GSConsole.Execute(server, "engage Second " + role.name));
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMarryEngaged>));
            Assert.True(Shows(loop, "_nameLabel  label=\"Second\""));
            Play.Click(loop, UIManager.Instance.GetDialog<DlgMarryEngaged>()._yesButton);
            // After the yes the host's state becomes engaged.
            Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPlayer().MarriageState == UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT));
            // As in the first marriage test, the answer's dialog reopens. Its back button is
            // clicked so that callers start again from the main screen.
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMarryEngaged>));
            Play.Click(loop, UIManager.Instance.GetDialog<DlgMarryEngaged>().transform.Find(DlgPanel.BACK_BUTTON_NAME));
        }

        [Fact]
        public void Marriage_AnEngagementIsEndedAndAMarriageDivorcedFromTheMarriageWindow()
        {
            // Only the Second role is created, and no bot is connected for him.
            Play.InWorld((server, role) => Second(server), (loop, server, role) =>
            {
                Engage(loop, server, role);
                Play.Click(loop, Play.OpenMainMenu(loop)._marriageButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMarriageInfoEngagedWedding>));
                DlgMarriageInfoEngagedWedding engaged = UIManager.Instance.GetDialog<DlgMarriageInfoEngagedWedding>();
                // The engaged window names the partner, and its remove button breaks the
                // engagement off.
                Assert.True(Play.Shows(loop, engaged._partnerLabel, "Second"));
                Play.Click(loop, engaged._removeButton);
                Assert.True(Shows(loop, "You broke off the engagement."));
                // The window shows the single state; the main menu opens the single's window.
                Assert.True(Play.Shows(loop, engaged._partnerLabel, ""));
                Assert.False(engaged._removeButton.gameObject.activeSelf);
                Assert.Equal(UEPlayerDef.MARRIAGE_STATE.SINGLE, UEGlobal.GetHostPlayer().MarriageState);
                Assert.Empty(server.Store.couples);
                Play.Click(loop, engaged.transform.Find(DlgPanel.BACK_BUTTON_NAME));
                // Reopened from the main menu, the marriage button now leads to the single's
                // window with its label.
                Play.Click(loop, Play.OpenMainMenu(loop)._marriageButton);
                Assert.True(Shows(loop, "DlgMarriageInfoSingle/Label  label=\"You are single: neither engaged nor married.\""));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMarriageInfoSingle>().transform.Find(DlgPanel.BACK_BUTTON_NAME));

                // A double tap breaks off the next engagement twice: the second is refused.
                Engage(loop, server, role);
                Play.Click(loop, Play.OpenMainMenu(loop)._marriageButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMarriageInfoEngagedWedding>));
                engaged = UIManager.Instance.GetDialog<DlgMarriageInfoEngagedWedding>();
                // The second click is made before the first answer comes back. The server refuses
                // it because the couple is already gone, and the store stays empty.
                Play.Click(loop, engaged._removeButton);
                Play.Click(loop, engaged._removeButton);
                Assert.True(Shows(loop, "You are not engaged."));
                Assert.Empty(server.Store.couples);
                Play.Click(loop, engaged.transform.Find(DlgPanel.BACK_BUTTON_NAME));

                Engage(loop, server, role);
                Assert.Equal("asked " + role.name, GSConsole.Execute(server, "marry Second " + role.name));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMarriageOpenReady>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMarriageOpenReady>()._yesButton);
                // After the wedding's yes the host's state becomes WUSHUANG. The marriage button
                // then opens the married window.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPlayer().MarriageState == UEPlayerDef.MARRIAGE_STATE.WUSHUANG));
                Play.Click(loop, Play.OpenMainMenu(loop)._marriageButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMarriageInfo>));
                DlgMarriageInfo info = UIManager.Instance.GetDialog<DlgMarriageInfo>();
                // The wife label names Second.
                Assert.True(Shows(loop, "DlgMarriageInfo/_wifeLabel  label=\"Second\""));
                // Divorcing empties both name labels, hides the divorce button, makes the host
                // single and removes the couple from the store.
                Play.Click(loop, info._divorceButton);
                Assert.True(Shows(loop, "You asked for a divorce."));
                // The window shows the single state.
                Assert.True(Play.Shows(loop, info._wifeLabel, "") && Play.Shows(loop, info._husbandLabel, ""));
                Assert.False(info._divorceButton.gameObject.activeSelf);
                Assert.Equal(UEPlayerDef.MARRIAGE_STATE.SINGLE, UEGlobal.GetHostPlayer().MarriageState);
                Assert.Empty(server.Store.couples);
            });
        }

        [Fact]
        public void League_TheCreateWindowFoundsALeagueThatTheLeagueWindowShows()
        {
            Play.InWorld((loop, server, role) =>
            {
                // The league is founded from the create window, which opens the league window on
                // its name.
                Play.Click(loop, Play.OpenMainMenu(loop).ButtonLeague);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeagueJoinOrCreate>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLeagueJoinOrCreate>()._createButton);
                DlgLeagueCreate create = UIManager.Instance.GetDialog<DlgLeagueCreate>();
                Play.Type(loop, create._nameInput, "Lions");
                Play.Click(loop, create._createButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeague>));
                Assert.True(Shows(loop, "_nameLabel  label=\"Lions\""));
                // The store held no league, so the new one is at index 0 and has the host as
                // chairman.
                Assert.Equal(role.id, server.Store.leagues[0].chairman);
            });
        }

        [Fact]
        public void League_AnotherPlayersLeagueIsListedAndAppliedTo_TheChairmanLetsHimIn_AndItsActivitiesShow()
        {
            Play.InWorld((loop, server, role) =>
            {
                GSRole other = Second(server);
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other);
                // The bot founds "Wolves" for his role first, and its retcode must be 0
                // (unsigned).
                LANRAREL.CreateLeague found = new LANRAREL.CreateLeague();
                found.roleid = other.id;
                found.league_name = UEDataUtil.MarshalString("Wolves");
                bot.Send(found);
                Assert.Equal(0u, bot.Wait<CreateLeague_Re>(r => true).retcode);

                // The menu is kept so that the league button can be clicked again after the host
                // joins.
                DlgMainMenu menu = Play.OpenMainMenu(loop);
                Play.Click(loop, menu.ButtonLeague);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeagueJoinOrCreate>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLeagueJoinOrCreate>()._joinButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeagueJoin>));
                DlgLeagueJoin join = UIManager.Instance.GetDialog<DlgLeagueJoin>();
                Assert.True(Shows(loop, "label=\"Wolves\""));
                // The join list's first cell is Wolves, the only league. Applying to it files an
                // application in the store.
                Play.Click(loop, join._leagueView.GetCell(0));
                Play.Click(loop, join._applyButton);

                // The application waits until the chairman lets him in.
                Assert.True(Play.RunUntil(loop, () => server.Store.leagues[0].applies.Count == 1));
                // While the application waits, the host has no league.
                Assert.Null(UEGlobal.GetHostPlayer().GetLeague());
                // The boss activity is opened by the chairman before the host is let in.
                LANRAREL.SetLeagueActivity open = new LANRAREL.SetLeagueActivity();
                open.activity_type = (byte)UELeagueActivityMan.LeagueActivityType.Boss;
                bot.Send(open);
                GetLeagueApplyList ask = new GetLeagueApplyList();
                bot.Send(ask);
                // The chairman's apply list holds the host's role id first.
                Assert.Equal(role.id, ((LANRAREL.Rpcdata.LeagueApplyInfo)bot.Wait<GetLeagueApplyList_Re>(r => true).applyinfos[0]).roleid);
                // Auditing with bAgree 1 lets the host in. The members list then reads chairman
                // first, host second.
                LeagueAuditApply audit = new LeagueAuditApply();
                audit.apply_player_id = role.id;
                audit.bAgree = 1;
                bot.Send(audit);
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPlayer().GetLeague() != null));
                Assert.Equal(new long[] { other.id, role.id }, server.Store.leagues[0].members);

                // His league's window shows its name and the boss activity the chairman opened.
                Play.Click(loop, menu.ButtonLeague);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeague>));
                Assert.True(Shows(loop, "_nameLabel  label=\"Wolves\""));
                DlgLeagueActivity activity = UIManager.Instance.GetDialog<DlgLeagueActivity>();
                // The boss's state comes in answer to the host's ask once he is let in.
                Assert.True(Play.RunUntil(loop, () => activity._activityView.GetCell((int)UELeagueActivityMan.LeagueActivityType.Boss).GetCellComponent<UISprite>(0).gameObject.activeSelf));
                Assert.False(activity._activityView.GetCell((int)UELeagueActivityMan.LeagueActivityType.War).GetCellComponent<UISprite>(0).gameObject.activeSelf);
                // Label 4 of the boss cell shows its name.
                Assert.True(Play.Shows(loop, activity._activityView.GetCell((int)UELeagueActivityMan.LeagueActivityType.Boss).GetCellComponent<UILabel>(4), "League boss"));
            });
        }

        [Fact]
        public void Chat_AnItemPutIntoALineFromTheBagReachesTheOtherPlayer_AndItsLinkShowsItsHover()
        {
            // One stack of 5 of item 5001 is put in slot 0 of the pack before login.
            Play.InWorld((server, role) => role.pack.Add(new GSItem { slot = 0, tid = 5001, count = 5 }), (loop, server, role) =>
            {
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), Second(server));
                // Waits until the client's normal pack has slot 0, then runs 300 frames before the
                // first send, as the chat's cooldown starts once the host's data are in.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 0) != null));
                loop.Execute("frames 300");
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().BagBtn);
                DlgInventory bag = UIManager.Instance.GetDialog<DlgInventory>();
                // Opens the bag's item tab and the first item's hover. The hover's chat button
                // puts the item into the normal chat's input.
                Play.Click(loop, bag._tabView.transform.Find("ItemTab"));
                Play.Click(loop, bag._itemView.GetCell(0));
                Assert.True(Play.IsShown<DlgItemHover>());
                Play.Click(loop, UIManager.Instance.GetDialog<DlgItemHover>()._chatButton);
                DlgChatNormal chat = UIManager.Instance.GetDialog<DlgChatNormal>();
                Assert.True(chat.IsShow());
                // Sending the input sends the line with the item.
                Play.Click(loop, chat._chatInput.SendBtn);

                // The other player gets the item itself; the line shows its name, whose link shows its hover.
                WorldChat heard = bot.Wait<WorldChat>(c => c.roleid == role.id);
                ChatEquipItemS2C data = new ChatEquipItemS2C();
                data.Unmarshal(UEDataUtil.ConvertOctetsToLE(heard.data));
                Assert.Equal(5001, data.theEquip.type);
                // The host's own line shows the item's name inside a link.
                Assert.True(Shows(loop, "[Enhance Stone][/url]"));
                // Link component 0 of the newest cell opens the item's hover.
                Play.Click(loop, chat._msgView.GetCell(chat._msgView.GetCellCount() - 1).GetCellComponent<LinkLabelClick>(0));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgItemHover>));
                Assert.Equal("Enhance Stone", UIManager.Instance.GetDialog<DlgItemHover>()._nameLabel.text);
                // A hover opened from a chat link hides its chat button.
                Assert.False(UIManager.Instance.GetDialog<DlgItemHover>()._chatButton.gameObject.activeSelf);
            });
        }

        [Fact]
        public void Chat_AVoiceLineRecordedFromTheChatInputReachesTheOtherPlayer()
        {
            Play.InWorld((loop, server, role) =>
            {
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), Second(server));
                // 300 frames run before recording so that the first line is not refused by the
                // chat's cooldown.
                loop.Execute("frames 300");
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().FriendBtn);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgChatMain>()._tabView.GetCell(DlgChatMain.CHAT_TAB));
                DlgChatInput input = UIManager.Instance.GetDialog<DlgChatNormal>()._chatInput;
                // Two clicks on the unified button make one voice line, which the bot hears as one
                // WorldChat.
                Play.Click(loop, input.UnifiedBtn);
                Play.Click(loop, input.UnifiedBtn);

                WorldChat heard = bot.Wait<WorldChat>(c => c.roleid == role.id);
                // The line's URL says its item type is Voice, and its first field is a file path
                // that must exist.
                string url = UEEditItemBase.GetUrl(UEDataUtil.UnmarshalString(heard.msg));
                Assert.Equal(UEEditItemType.Voice, UEEditItemBase.UnserializeItemType(url));
                Assert.True(System.IO.File.Exists(UEEditItemBase.UnserializeFields(url)[0]));
                // The shown voice item carries a length of 1.
                Assert.True(Shows(loop, "label=\"1\"\""));

                // A second line within the chat's cooldown is refused, and does not show.
                Play.Click(loop, input.UnifiedBtn);
                Play.Click(loop, input.UnifiedBtn);
                Assert.True(Shows(loop, "You are sending too fast."));
                // Ten more frames give a wrongly accepted line time to show before the dump is
                // searched.
                loop.Execute("frames 10");
                string line = "Target  label=\"" + role.name + ": [url=2:";
                // The prefix is escaped because of its brackets. Exactly one match shows that only
                // the first voice line is in the chat.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(loop.Execute("dump"), System.Text.RegularExpressions.Regex.Escape(line)));
            });
        }

        [Fact]
        public void League_TheChairmanOpensAnActivity_AndAcceptsOneApplicationAndRefusesAnother()
        {
            Play.InWorld((server, role) =>
            {
                // The host is the chairman and only member of Lions.
                Lions(server, role);
            }, (loop, server, role) =>
            {
                // Two applicants, First and Second, each with a bot. Their applications are filed
                // in that order.
                GSRole first = Second(server, "First");
                GSRole second = Second(server);
                using Bot one = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), first);
                using Bot two = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), second);
                foreach (Bot bot in new[] { one, two })
                {
                    ApplyJoinLeague apply = new ApplyJoinLeague();
                    apply.league_id = server.Store.leagues[0].id;
                    bot.Send(apply);
                    // Each application must be accepted with retcode 0 (unsigned).
                    Assert.Equal(0u, bot.Wait<ApplyJoinLeague_Re>(r => true).retcode);
                }

                Play.Click(loop, Play.OpenMainMenu(loop).ButtonLeague);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeague>));
                DlgScrollView activities = UIManager.Instance.GetDialog<DlgLeagueActivity>()._activityView;
                int boss = (int)UELeagueActivityMan.LeagueActivityType.Boss;
                // Button 3 of the boss cell is the chairman's open button. Once the activity is
                // open, sprite 0 shows and the button hides.
                Assert.True(activities.GetCell(boss).GetCellComponent<DlgButton>(3).gameObject.activeSelf);
                Play.Click(loop, activities.GetCell(boss).GetCellComponent<DlgButton>(3));
                Assert.True(Play.RunUntil(loop, () => activities.GetCell(boss).GetCellComponent<UISprite>(0).gameObject.activeSelf));
                Assert.False(activities.GetCell(boss).GetCellComponent<DlgButton>(3).gameObject.activeSelf);
                // The store keys open activities by the activity type's value.
                Assert.True(server.Store.leagues[0].activities.ContainsKey((int)UELeagueActivityMan.LeagueActivityType.Boss));
                // Opening the boss posts two lines: the chairman's call with a place link, then ":
                // Wolf King!".
                Assert.True(Shows(loop, ", Chairman, has called the boss of league Lions at [url="));
                Assert.True(Shows(loop, ": Wolf King!"));

                // The applications wait in the list: the first is let in, the other refused.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLeague>()._applyButton);
                DlgLeagueApplyList list = UIManager.Instance.GetDialog<DlgLeagueApplyList>();
                // The apply list shows both applications, First in cell 0.
                Assert.True(Play.RunUntil(loop, () => list.IsShow() && list._applyView.GetCellCount() == 2));
                Assert.True(Shows(loop, "Name  label=\"First\""));
                Play.Click(loop, list._applyView.GetCell(0));
                // Agreeing with cell 0 selected lets First in, and his bot hears bAgree 1.
                // Refusing the remaining cell tells Second bAgree 0.
                Play.Click(loop, list._agreeButton);
                Assert.True(Play.RunUntil(loop, () => list._applyView.GetCellCount() == 1));
                Assert.Equal(1, one.Wait<JoinLeagueResult>(r => true).bAgree);
                Play.Click(loop, list._applyView.GetCell(0));
                Play.Click(loop, list._refuseButton);
                Assert.True(Play.RunUntil(loop, () => list._applyView.GetCellCount() == 0));
                Assert.Equal(0, two.Wait<JoinLeagueResult>(r => true).bAgree);
                // Only First joined, after the chairman, and no applications remain.
                Assert.Equal(new long[] { role.id, first.id }, server.Store.leagues[0].members);
                Assert.Empty(server.Store.leagues[0].applies);

                // Asking again, the other is refused with all at once; once the auto-join level is
                // set, his next ask lets him in and the chairman hears it.
                ApplyJoinLeague again = new ApplyJoinLeague();
                again.league_id = server.Store.leagues[0].id;
                // The same ApplyJoinLeague object is sent twice below, so both applications name
                // the same league.
                two.Send(again);
                Assert.True(Play.RunUntil(loop, () => server.Store.leagues[0].applies.Count == 1));
                // Refuse-all answers the pending application with bAgree 0.
                Play.Click(loop, list._refuseAllButton);
                Assert.Equal(0, two.Wait<JoinLeagueResult>(r => true).bAgree);
                // Entering 1 and clicking the auto-join button sets the store's auto-join switch
                // to 1.
                Play.Type(loop, list._autoJoinInput, "1");
                Play.Click(loop, list._autoJoinButton);
                Assert.True(Play.RunUntil(loop, () => server.Store.leagues[0].auto_join_switch == 1));
                // With auto-join set, his next application is agreed at once, and the chairman
                // sees a notice that he joined.
                two.Send(again);
                Assert.Equal(1, two.Wait<JoinLeagueResult>(r => true).bAgree);
                Assert.True(Shows(loop, "Second joined the league."));

                // The chairman's new announcement shows on his window and reaches the member.
                DlgLeague league = UIManager.Instance.GetDialog<DlgLeague>();
                // The new announcement shows on the chairman's window and reaches the member as an
                // announcement broadcast.
                Play.Type(loop, league._announceInput, "Gather at noon");
                Play.Click(loop, league._announceButton);
                Assert.True(Shows(loop, "_announceLabel  label=\"Gather at noon\""));
                Assert.NotNull(one.Wait<LeagueBroadcast>(b => b.msginfo.category == (byte)LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_ANNOUNCEMENT));

                // A dismissal not begun is not taken back; one begun is, and the member hears both.
                Play.Click(loop, league._recoverButton);
                Assert.True(Shows(loop, "The league is not being dismissed."));
                Play.Click(loop, league._dismissButton);
                Assert.True(Shows(loop, "The league will be dismissed."));
                Assert.NotNull(one.Wait<LeagueBroadcast>(b => b.msginfo.category == (byte)LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_DISMISS_START));
                Play.Click(loop, league._recoverButton);
                Assert.True(Shows(loop, "The league will not be dismissed."));
                Assert.NotNull(one.Wait<LeagueBroadcast>(b => b.msginfo.category == (byte)LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_RECOVERED));
            });
        }

        [Fact]
        public void League_ARefusedInvitation_ThenANewMemberLearnsTheOpenDinnerAndHisAward_ImpeachesTheAbsentChairman_AndIsRefusedTheLevelUp()
        {
            GSRole member = null;
            Play.InWorld((server, role) =>
            {
                // Chief is the chairman. Second is a member whose bot sends the invitation.
                GSRole chief = Second(server, "Chief");
                member = Second(server);
                GSLeague lions = Lions(server, chief);
                // Auto-join is on with a minimum level of 1, so the host's own application below
                // is agreed at once.
                lions.auto_join_switch = 1;
                lions.auto_join_level_min = 1;
                lions.members.Add(member.id);
                lions.activities[(int)UELeagueActivityMan.LeagueActivityType.Dinner] = "1,1";
                // The reserve caste has 2 skill items and the invite right, which is what lets
                // Second invite.
                lions.skill_items[(int)LEAGUE_CASTES.CASTE_RESERVE] = 2;
                lions.rights[(int)LEAGUE_CASTES.CASTE_RESERVE] = (long)LEAGUE_RIGHTS.RIGHT_INVITE;
            }, (loop, server, role) =>
            {
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), member);
                // A member with the right invites him; he answers no in the box his message's ball opens.
                LeagueInvite invite = new LeagueInvite();
                invite.target_player_id = role.id;
                bot.Send(invite);
                // The invitation arrives in the message center. Its first cell opens a box naming
                // the inviter and the league.
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMessageCenter>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMessageCenter>()._messageView.GetCell(0));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMsgBox>));
                Assert.True(Play.Shows(loop, UIManager.Instance.GetDialog<DlgMsgBox>()._textLabel, "Second invites you to join league Lions."));
                // Cancelling refuses the invitation, shows the refusal notice and closes the
                // message center.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMsgBox>()._cancelButton);
                Assert.True(Shows(loop, "You were not taken into the league."));
                Assert.False(Play.IsShown<DlgMessageCenter>());

                DlgMainMenu menu = Play.OpenMainMenu(loop);
                Play.Click(loop, menu.ButtonLeague);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeagueJoinOrCreate>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLeagueJoinOrCreate>()._joinButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeagueJoin>));
                DlgLeagueJoin join = UIManager.Instance.GetDialog<DlgLeagueJoin>();
                Play.Click(loop, join._leagueView.GetCell(0));
                Play.Click(loop, join._applyButton);

                // His level lets him in at once; the league window shows the dinner open.
                Assert.True(Shows(loop, "You joined the league."));
                Play.Click(loop, menu.ButtonLeague);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeague>));
                DlgScrollView activities = UIManager.Instance.GetDialog<DlgLeagueActivity>()._activityView;
                // The dinner activity, set open in setup, shows its open mark in the league
                // window.
                Assert.True(Play.RunUntil(loop, () => activities.GetCell((int)UELeagueActivityMan.LeagueActivityType.Dinner).GetCellComponent<UISprite>(0).gameObject.activeSelf));

                // The chairman is away: the member impeaches him, and the other member hears it.
                DlgLeague league = UIManager.Instance.GetDialog<DlgLeague>();
                // The accuse button must show while the impeach mark does not. After the click,
                // the mark's path appears in the dump.
                Assert.True(Play.RunUntil(loop, () => league._accuseButton.gameObject.activeSelf && !league._impeachMark.activeSelf));
                Play.Click(loop, league._accuseButton);
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains(Play.PathOf(league._impeachMark.transform))));
                // The impeachment broadcast names the chairman, Chief. Its name field is read as
                // UNICODE.
                Assert.Equal("Chief", bot.Wait<LeagueBroadcast>(b => b.msginfo.category == (byte)LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_IMPEACH_START).msginfo.affect_name.getString("UNICODE"));

                // The new member's office lacks the level-up right, so the level-up is refused.
                Play.Click(loop, league._levelUpButton);
                Assert.True(Shows(loop, "Your office in the league lacks the right to do this."));

                // His award is the member's caste's skill items.
                Play.Click(loop, league._infoButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeagueInfoMain>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLeagueInfoMain>().GetSkillTab());
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeagueSkill>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLeagueSkill>().GetLeagueWelfareBtn);
                DlgLeagueWelfare welfare = UIManager.Instance.GetDialog<DlgLeagueWelfare>();
                // The welfare award shows the caste label "Member" with 2 items, which is the
                // reserve caste's count set in setup.
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, welfare._awardCasteLabel, "Member")));
                Assert.True(Play.Shows(loop, welfare._itemNumLabel, "2"));
            });
        }

        [Fact]
        public void League_TheMemberWindowListsTheMembers_TheChairmanAppointsOne_InvitesAPlayerInSight_AndHandsTheFirstTheChair_ThenMayNotExpelHim()
        {
            GSRole other = null;
            Play.InWorld((server, role) =>
            {
                other = Second(server);
                // Second is already a member of the host's league before login.
                Lions(server, role).members.Add(other.id);
            }, (loop, server, role) =>
            {
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other);
                // The host's league arrives after his entry into the world, so the menu is used
                // only once it is known.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPlayer().GetLeague() != null));
                Play.Click(loop, Play.OpenMainMenu(loop).ButtonLeague);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeague>));
                // League main tab 3 is labelled "Sacrifice". The member tab lists the two members.
                Assert.True(Play.Shows(loop, UIManager.Instance.GetDialog<DlgLeagueMain>()._gridViewTab.GetCell(3).GetComponentInChildren<UILabel>(), "Sacrifice"));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLeagueMain>()._gridViewTab.GetCell(DlgLeagueMain.MEMBER_TAB));
                DlgLeagueMember members = UIManager.Instance.GetDialog<DlgLeagueMember>();
                Assert.True(Play.RunUntil(loop, () => members.IsShow() && members._memberView.GetCellCount() == 2));
                Assert.True(Play.Shows(loop, members._memberView.GetCell(1).GetCellComponent<UILabel>(0), "Second"));
                // Two members fit on one page, so the page label reads "1/1".
                Assert.True(Play.Shows(loop, members._pageLabel, "1/1"));
                Assert.True(Play.RunUntil(loop, () => !members._impeachMark.activeSelf));

                // The chairman makes the other a visitor; both clients learn it.
                Play.Click(loop, members._memberView.GetCell(1));
                Play.Click(loop, members._casteView.GetCell((int)LEAGUE_CASTES.VISITOR));
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, members._memberView.GetCell(1).GetCellComponent<UILabel>(2), "Visitor")));
                Assert.Equal((byte)LEAGUE_CASTES.VISITOR, bot.Wait<LeagueSyncMember>(s => s.member_change_info.roleid == other.id).member_change_info.caste);

                // A player in sight whom he invites refuses once, then accepts and shows in the list.
                GSRole third = Second(server, "Third");
                using Bot invited = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), third);
                Play.Click(loop, members._inviteButton);
                DlgTeamNearPlayer near = UIManager.Instance.GetDialog<DlgTeamNearPlayer>();
                // The nearby-player list opened from the invite button holds two players, and cell
                // 1 is chosen for the invite.
                Assert.True(Play.RunUntil(loop, () => near._playerView.GetCellCount() == 2));
                Play.Click(loop, near._playerView.GetCell(1));
                // Agree runs 0, then 1. Each answer is echoed back to the invited bot.
                foreach (byte agree in new byte[] { 0, 1 })
                {
                    Play.Click(loop, near.InviteBtn);
                    NotifyLeagueInvite asked = invited.Wait<NotifyLeagueInvite>(n => true);
                    invited.Send(new AgreeJoinLeague { league_id = asked.league_id, inviter_id = asked.inviter_id, agree = agree });
                    Assert.Equal(agree, invited.Wait<AgreeJoinLeague_Re>(r => true).agree);
                }
                // After he accepts, he shows as the third member, and the existing member's bot
                // hears the add.
                Assert.True(Play.RunUntil(loop, () => members._memberView.GetCellCount() == 3));
                Assert.True(Play.Shows(loop, members._memberView.GetCell(2).GetCellComponent<UILabel>(0), "Third"));
                Assert.NotNull(bot.Wait<LeagueAddMember>(a => a.member_info.roleid == third.id));

                // He hands him the chair, and as a member may not expel him.
                Play.Click(loop, members._demiseButton);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, members._memberView.GetCell(1).GetCellComponent<UILabel>(2), "Chairman")));
                Assert.True(Play.Shows(loop, members._memberView.GetCell(0).GetCellComponent<UILabel>(2), "Member"));
                Assert.NotNull(bot.Wait<LeagueBroadcast>(b => b.msginfo.category == (byte)LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_CHAIRMAN_DEMISED));
                // As a plain member the host may not expel, and the store's members stay in their
                // order.
                Play.Click(loop, members._expelButton);
                Assert.True(Shows(loop, "Your office in the league lacks the right to do this."));
                Assert.Equal(new long[] { role.id, other.id, third.id }, server.Store.leagues[0].members);
            });
        }

        [Fact]
        public void League_AMembersDeathShowsAPlaceLink_ThatWalksTheHostThere()
        {
            GSRole other = null;
            Play.InWorld((server, role) =>
            {
                other = Second(server);
                // Before login the other member gets hp 10, skill 2 at level 1, and a position at
                // x 4, z 3.
                other.hp = 10;
                other.skills[2] = 1;
                other.x = 4;
                other.z = 3;
                Lions(server, role).members.Add(other.id);
            }, (loop, server, role) =>
            {
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().FriendBtn);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgChatMain>()._tabView.GetCell(DlgChatMain.CHAT_TAB));
                DlgChatNormal chat = UIManager.Instance.GetDialog<DlgChatNormal>();
                // Picks the channel at cell 2 of the normal chat, in which the death line is read
                // below.
                Play.Click(loop, chat._channelView.GetCell(2));

                // The other member falls to the wolf's blow.
                List<uint> wolves = new List<uint> { 8001 };
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetNPCMan().FindNearestNPC(wolves, true, true, false) != null));
                LineData line = new LineData();
                // The same LineData carries two commands in turn: a get-all-data command, then the
                // cast of skill 2 on the wolf.
                line.command_data = new UEGSC2SGetAllData().Marshal();
                bot.Send(line);
                UEGSC2SCastSkill cast = new UEGSC2SCastSkill();
                cast.skill_id = 2;
                cast.target = UEGlobal.GetNPCMan().FindNearestNPC(wolves, true, true, false).NID;
                line.command_data = cast.Marshal();
                bot.Send(line);

                // The bot gets a WorldChat whose roleid is the league-member-death source.
                Assert.NotNull(bot.Wait<WorldChat>(c => c.roleid == (long)CHAT_SRC_TYPE.MSG_LEAGUE_MEMBER_DEATH));
                // The host's line names the member and his level and links his place.
                Assert.True(Shows(loop, "Our Member Second (level 1) was killed at [url="));
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                // Clicking the newest line's link starts the host's auto-move.
                Play.Click(loop, chat._msgView.GetCell(chat._msgView.GetCellCount() - 1).GetCellComponent<LinkLabelClick>(0));
                Assert.True(host.IsAutoMoving());
                // The host must come within 0.3 horizontally of (4, 0, 3), the x and z set for the
                // dead member.
                Assert.True(Play.RunUntil(loop, () => BelraVex.UEMathUtil.MagnitudeH(host.GetPos() - new UnityEngine.Vector3(4, 0, 3)) < 0.3f));
            });
        }

        [Fact]
        public void League_TheWelfareWindowPaysTheCastesSkillItems_AndRefusesASecondTake()
        {
            Play.InWorld((server, role) =>
            {
                // The chairman caste's skill items are set to 4.
                Lions(server, role).skill_items[(int)LEAGUE_CASTES.CASTE_CHAIRMAN] = 4;
            }, (loop, server, role) =>
            {
                // The host's league comes after his entry into the world; the menu leads to it once known.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPlayer().GetLeague() != null));
                Play.Click(loop, Play.OpenMainMenu(loop).ButtonLeague);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeague>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLeague>()._infoButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeagueInfoMain>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLeagueInfoMain>().GetSkillTab());
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeagueSkill>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgLeagueSkill>().GetLeagueWelfareBtn);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeagueWelfare>));
                DlgLeagueWelfare welfare = UIManager.Instance.GetDialog<DlgLeagueWelfare>();
                // The award shows the Chairman caste with 4 items. The received mark is not yet in
                // the dump.
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, welfare._awardCasteLabel, "Chairman")));
                Assert.True(Play.Shows(loop, welfare._itemNumLabel, "4"));
                Assert.DoesNotContain(Play.PathOf(welfare._receivedMark), loop.Execute("dump"));

                // Taking the award makes the received mark show and puts 4 of item 5004 into the
                // normal pack.
                Play.Click(loop, welfare._takeButton);
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains(Play.PathOf(welfare._receivedMark))));
                Assert.Equal(4, UEGlobal.GetHostPackSet().GetPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemTotalNum(5004));

                // A second take the same day is refused with a notice, and the pack still holds 4.
                Play.Click(loop, welfare._takeButton);
                Assert.True(Shows(loop, "Today's league award is already taken."));
                Assert.Equal(4, UEGlobal.GetHostPackSet().GetPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemTotalNum(5004));
            });
        }
    }
}
