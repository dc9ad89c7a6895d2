using System;
using System.Collections.Generic;
using System.IO;
using LANRAREL;
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The UI manager and the game's singletons are static: one test at a time, with the start's tests.
    [Collection("Network")]
    public class UITests
    {
        [Fact]
        public void Login_TypedAccountIsNotKeptWhenNoServerIsChosen()
        {
            PlayerLoop loop = new PlayerLoop();
            loop.Paced = false;
            loop.Start();
            try
            {
                for (int i = 0; i < 300 && UIManager.Instance.GetDialog<DlgLogin>() == null; i++)
                {
                    loop.RunFrames(1);
                }
                DlgLogin dlg = UIManager.Instance.GetDialog<DlgLogin>();
                Assert.NotNull(dlg);

                // With no server remembered, the login dialog opens the server list over itself; back
                // from it, the login shows again.
                GameObject back = loop.Find("UIRoot/DlgServerSelect/BackButton");
                if (back != null)
                {
                    UICamera.Click(back);
                    loop.RunFrames(1);
                }
                Assert.Null(UIManager.Instance.GetDialog<DlgServerSelect>());

                PlayerPrefs.DeleteKey("userName");
                Assert.Equal(string.Empty, loop.Type("UIRoot/DlgLogin/_account", "player1"));
                Assert.Equal(string.Empty, loop.Type("UIRoot/DlgLogin/_password", "secret1"));
                Assert.Equal("player1", dlg._account.value);

                UICamera.Click(loop.Find("UIRoot/DlgLogin/_mainLogin/_loginButton"));
                loop.RunFrames(5);

                // No server is chosen, so the click returns before the account is saved and the session opened.
                Assert.Null(UEGlobal.GetServerListMan().SelectInfo);
                Assert.False(PlayerPrefs.HasKey("userName"));
                Assert.True(UEGlobal.GetSession().IsDisconnect());
                Assert.True(dlg.IsShow());
            }
            finally
            {
                loop.Execute("quit");
            }
        }

        [Fact]
        public void MsgBox_OkCancel_TellsTheDelegateWhichButtonWasClicked()
        {
            UIManager.Instance.Init();
            try
            {
                DlgMsgBox.MB_BUTTON? clicked = null;
                object info = null;
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, "text", "title",
                    delegate (DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
                    {
                        clicked = whichBtn;
                        info = info1;
                    }, "info1");

                DlgMsgBox box = UIManager.Instance.GetDialog<DlgMsgBox>();
                Assert.NotNull(box);
                Assert.Equal("text", box._textLabel.text);
                Assert.True(box._cancelButton.IsShow());

                UICamera.Click(box._cancelButton.gameObject);

                Assert.Equal(DlgMsgBox.MB_BUTTON.CANCEL, clicked);
                Assert.Equal("info1", info);
                Assert.Null(UIManager.Instance.GetDialog<DlgMsgBox>());
            }
            finally
            {
                UIManager.ReleaseInstance();
            }
        }

        [Fact]
        public void MsgBox_ASecondBoxWaitsUntilTheFirstIsClosed()
        {
            UIManager.Instance.Init();
            try
            {
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, "first", string.Empty);
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, "second", string.Empty);

                DlgMsgBox box = UIManager.Instance.GetDialog<DlgMsgBox>();
                Assert.Equal("first", box._textLabel.text);
                Assert.False(box._cancelButton.IsShow());

                UICamera.Click(box._okButton.gameObject);
                Assert.Null(UIManager.Instance.GetDialog<DlgMsgBox>());

                UEMsgBoxMan.Instance.Tick(33);
                Assert.Equal("second", UIManager.Instance.GetDialog<DlgMsgBox>()._textLabel.text);
            }
            finally
            {
                UIManager.ReleaseInstance();
            }
        }

        // The host in the world on the game-server stand-in, as WorldTests enters it; disposing
        // quits the player and stops the server.
        private sealed class World : IDisposable
        {
            public readonly GSServer Server;
            public readonly PlayerLoop Loop;
            private readonly string mState;

            public World()
            {
                mState = Play.CopyOfAccounts();
                Server = new GSServer(mState);
                Loop = Play.BehindTheLock(Server);

                UEGlobal.GetSession().AccountName = "test";
                UEGlobal.GetSession().Password = "test";
                UEMainFrame.Get().Game.GameSession.Open();
                Assert.True(RunUntil(() => UEGlobal.GetUIMan().GetDialog<DlgCreateRole>() != null));
                CreateRoleInfo info = new CreateRoleInfo();
                info.prof = 1;
                UEC2SDlv.CreateRole(info);
                Assert.True(RunUntil(() => UEGlobal.GetFriendMan() != null && UEGlobal.GetHostPlayerID() != 0, 3000));
            }

            public bool RunUntil(Func<bool> done, int maxFrames = 900)
            {
                return Play.RunUntil(Loop, done, maxFrames);
            }

            public void Dispose()
            {
                Loop.Execute("quit");
                Server.Stop();
                File.Delete(mState);
            }
        }

        private static string CellLabel(DlgGridCell cell, int slot)
        {
            return cell.GetCellComponent<UILabel>(slot).text;
        }

        [Fact]
        public void FriendList_FollowsTheServersAddAndDeleteReplies()
        {
            using World world = new World();
            DlgChatFriend dlg = UIManager.Instance.OpenDialog<DlgChatFriend>();
            // The stand-in's answer to the list asked for on entering comes first.
            Assert.True(world.RunUntil(() => UEGlobal.GetFriendMan().FriendDataVersion > 0));
            Assert.Empty(dlg._friendView.GetCellList());

            void Add(long roleid, string name, byte level)
            {
                AddFriend_Re add = new AddFriend_Re();
                add.friendinfo.roleid = roleid;
                add.friendinfo.name = UEDataUtil.MarshalString(name);
                add.friendinfo.level = level;
                add.friendinfo.blonline = 1;
                world.Server.Broadcast(add);
            }
            Add(1001, "Ann", 12);
            Add(1002, "Bob", 30);
            Assert.True(world.RunUntil(() => dlg._friendView.GetCellList().Count == 2));
            DlgGridCell ann = dlg._friendView.GetCellList()[0];
            Assert.Equal("Ann", CellLabel(ann, 0));
            Assert.Equal("12", CellLabel(ann, 1));
            Assert.True(ann.GetCellComponent<UISprite>(2).gameObject.activeSelf);

            // Deleting Ann refills the cells: the one left shows Bob.
            DelFriend_Re del = new DelFriend_Re();
            del.dst_roleid = 1001;
            world.Server.Broadcast(del);
            Assert.True(world.RunUntil(() => dlg._friendView.GetCellList().Count == 1));
            Assert.Equal("Bob", CellLabel(dlg._friendView.GetCellList()[0], 0));
            Assert.Equal("30", CellLabel(dlg._friendView.GetCellList()[0], 1));
        }

        // The engagement notify is an RPC request; the stand-in cannot mark what it sends as a
        // request, so it is handed to the session as the network thread hands a decoded one.
        private static Rpc EngagedNotify(World world)
        {
            Rpc notify = (Rpc)Protocol.Create((int)ProtocolType.GETENGAGEDREQ);
            ((GetEngagedNotifyReq)notify.GetArgument()).requestor = UEGlobal.GetHostPlayerID() + 1;
            ((GetEngagedNotifyReq)notify.GetArgument()).target = UEGlobal.GetHostPlayerID();
            ((GetEngagedNotifyRes)notify.GetResult()).retcode = -1;
            UEGlobal.GetSession().AddNewProtocol(notify);
            world.Loop.RunFrames(1);
            return notify;
        }

        [Fact]
        public void MarryEngaged_YesAndNoAnswerTheNotifyShown()
        {
            using World world = new World();
            Rpc first = EngagedNotify(world);
            DlgMarryEngaged dlg = UIManager.Instance.GetDialog<DlgMarryEngaged>();
            Assert.True(dlg._yesButton.IsShow());
            Assert.True(dlg._noButton.IsShow());
            Assert.False(dlg._waitingMark.gameObject.activeSelf);

            // A second proposal while the dialog is open is the one shown and answered.
            Rpc second = EngagedNotify(world);
            UICamera.Click(dlg._yesButton.gameObject);
            Assert.Equal(0, ((GetEngagedNotifyRes)second.GetResult()).retcode);
            Assert.Equal(-1, ((GetEngagedNotifyRes)first.GetResult()).retcode);
            Assert.Null(UIManager.Instance.GetDialog<DlgMarryEngaged>());

            Rpc third = EngagedNotify(world);
            UICamera.Click(UIManager.Instance.GetDialog<DlgMarryEngaged>()._noButton.gameObject);
            Assert.Equal(1, ((GetEngagedNotifyRes)third.GetResult()).retcode);
            Assert.Null(UIManager.Instance.GetDialog<DlgMarryEngaged>());
        }

        private static PlatformMemberInfo Member(long roleid, string name)
        {
            PlatformMemberInfo member = new PlatformMemberInfo();
            member.roleid = roleid;
            member.name = new LANRAREL.Common.Octets(System.Text.Encoding.Unicode.GetBytes(name));
            return member;
        }

        [Fact]
        public void ArenaMatch_MarksWhoAcceptedAndBackClosesIt()
        {
            using World world = new World();
            Assert.True(world.RunUntil(() => UIManager.Instance.GetDialog<DlgMain>() != null));
            long host = UEGlobal.GetHostPlayerID();
            PlatformTeamInvite invite = new PlatformTeamInvite();
            invite.platform_type = (int)UETeamPlatformBaseMan.PlatformType.ARENA_INSTANCE;
            invite.tid = 7001;
            invite.member_list.Add(Member(host, "Host"));
            invite.member_list.Add(Member(host + 1, "Ann"));
            world.Server.Broadcast(invite);
            Assert.True(world.RunUntil(() => UIManager.Instance.GetDialog<DlgArena3V3Match>() != null));
            DlgArena3V3Match dlg = UIManager.Instance.GetDialog<DlgArena3V3Match>();
            List<DlgGridCell> cells = dlg._memberView.GetCellList();
            Assert.Equal("Ann", CellLabel(cells[1], 0));
            Assert.True(dlg._acceptButton.gameObject.activeSelf);

            // The host has accepted, Ann not yet.
            PlatformTeamInviteStatusNotify status = new PlatformTeamInviteStatusNotify();
            status.platform_type = invite.platform_type;
            status.tid = invite.tid;
            status.accept_list.Add(Member(host, "Host"));
            world.Server.Broadcast(status);
            Assert.True(world.RunUntil(() => cells[0].GetCellComponent<UISprite>(2).gameObject.activeSelf));
            Assert.False(cells[1].GetCellComponent<UISprite>(2).gameObject.activeSelf);
            Assert.False(dlg._acceptButton.gameObject.activeSelf);

            UICamera.Click(UEMonoTools.GetComponentInChildrenByName<DlgButton>(dlg.gameObject, DlgPanel.BACK_BUTTON_NAME, true).gameObject);
            Assert.Null(UIManager.Instance.GetDialog<DlgArena3V3Match>());
        }

        [Fact]
        public void Dungeon_CellsFoundByEitherIdAndWipeoutShowsTheSums()
        {
            using World world = new World();
            DlgDungeon dlg = UIManager.Instance.OpenDialog<DlgDungeon>();
            List<DlgGridCell> cells = dlg._dungeonView.GetCellList();
            Assert.Single(cells);
            Assert.Equal("Dragon Lair (Hard)", CellLabel(cells[0], 0));
            Assert.Same(cells[0], dlg.GetDungeonCell(7001));
            Assert.Same(cells[0], dlg.GetDungeonCell(7002));
            Assert.Null(dlg.GetDungeonCell(999));

            UICamera.Click(cells[0].gameObject);
            UEGSS2CInstanceWipeoutRe wipeout = GSWorld.Make<UEGSS2CInstanceWipeoutRe>();
            wipeout.wipeout_tid = 7001;
            wipeout.result = new UEGSS2CInstanceWipeoutRe.Result();
            wipeout.result.battle_exp = 100;
            wipeout.result.evaluate_exp = 20;
            wipeout.result.battle_money = 50;
            wipeout.result.evaluate_money = 7;
            LineData data = new LineData();
            data.command_data = wipeout.Marshal();
            world.Server.Broadcast(data);
            Assert.True(world.RunUntil(() => CellLabel(cells[0], 2) == "120"));
            Assert.Equal("57", CellLabel(cells[0], 3));
        }
    }
}
