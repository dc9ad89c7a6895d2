using System;
using System.Collections.Generic;
using LANRAREL;
using Player;
using Xunit;

namespace Game.Tests
{
    // The UI manager and the game's singletons are static: one test at a time, with the start's tests.
    [Collection("Network")]
    public class UITests
    {
        [Fact]
        public void MsgBox_OkCancel_TellsTheDelegateWhichButtonWasClicked_AndASecondBoxWaitsUntilTheFirstIsClosed()
        {
            // The finally releases the instance even when an assertion fails, so the next test in
            // the collection does not get this one's dialogs.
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
                // Opened while the first box is still up, this box waits in the queue instead of
                // replacing the first one.
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, "second", string.Empty);

                DlgMsgBox box = UIManager.Instance.GetDialog<DlgMsgBox>();
                Assert.Equal("text", box._textLabel.text);
                Assert.True(box._cancelButton.IsShow());

                // Cancel runs the delegate with CANCEL and "info1" as its first extra value, then
                // closes the box.
                UICamera.Click(box._cancelButton.gameObject);

                Assert.Equal(DlgMsgBox.MB_BUTTON.CANCEL, clicked);
                Assert.Equal("info1", info);
                Assert.Null(UIManager.Instance.GetDialog<DlgMsgBox>());

                // One tick of the message-box manager brings up the queued box; because its style
                // is OK, Cancel is hidden.
                UEMsgBoxMan.Instance.Tick(33);
                box = UIManager.Instance.GetDialog<DlgMsgBox>();
                Assert.Equal("second", box._textLabel.text);
                Assert.False(box._cancelButton.IsShow());
            }
            finally
            {
                UIManager.ReleaseInstance();
            }
        }

        // The host in the world on the game-server stand-in, once his friends' manager is there.
        private static void InWorld(Action<PlayerLoop, GSServer> body)
        {
            Play.InWorld((loop, server, role) =>
            {
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetFriendMan() != null));
                body(loop, server);
            });
        }

        private static string CellLabel(DlgGridCell cell, int slot)
        {
            // The dungeon test reads slot 0 as the name, slot 2 as the experience sum and slot 3
            // as the money sum.
            return cell.GetCellComponent<UILabel>(slot).text;
        }

        [Fact]
        public void Dungeon_CellsFoundByEitherIdAndWipeoutShowsTheSums()
        {
            InWorld((loop, server) =>
            {
                DlgDungeon dlg = UIManager.Instance.OpenDialog<DlgDungeon>();
                List<DlgGridCell> cells = dlg._dungeonView.GetCellList();
                Assert.Equal(2, cells.Count);
                Assert.Equal("Dragon Lair (Hard)", CellLabel(cells[0], 0));
                // A cell answers to both ids, 7001 and 7002; an id that no cell has gives null.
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
                server.Broadcast(data);
                // Sums traced: experience 100 + 20 = 120, money 50 + 7 = 57. The labels change
                // only after the loop handles the broadcast, so the test polls.
                Assert.True(Play.RunUntil(loop, () => CellLabel(cells[0], 2) == "120"));
                Assert.Equal("57", CellLabel(cells[0], 3));
            });
        }
    }
}
