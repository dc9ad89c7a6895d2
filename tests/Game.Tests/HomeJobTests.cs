using LANRAREL;
using Player;
using Xunit;

namespace Game.Tests
{
    // The home jobs, from the town's homes' door through the player loop and the stand-in.
    [Collection("Network")]
    public class HomeJobTests
    {
        // The role owns a house with a chair in it and stands at the homes' door of the town.
        private static void AtTheDoor(System.Action<PlayerLoop, GSServer, GSRole> body)
        {
            // The first lambda edits the role before the client logs in and the second is the
            // caller's body, passed on unchanged, so every caller starts from the same house,
            // chair and money.
            Play.InWorld((server, role) =>
            {
                role.house_tid = 9801;
                // Index 1 is the key the tests later pass to GetFurnitureObj; statu 1 is a placed
                // piece, while a piece taken back reads statu 0 in Furniture_BoughtPutAndTakenUp.
                role.furniture.Add(new GSFurniture { index = 1, tid = 9802, statu = 1, cellX = 4, cellZ = 12 });
                // The purchase test counts down from this 1000: after the chair it buys, the
                // record must read 900.
                role.money = 1000;
                // x 20 and z 20 put the host where GoIn waits for the door's dialog; the visit
                // test sets the same spot for its own role.
                role.x = 20;
                role.z = 20;
            }, body);
        }

        private static void Tap(PlayerLoop loop, UEHomeFurnitureObjBase furniture)
        {
            // Aims one unit above the piece's position and projects it through the world camera,
            // not the 2D UI camera that the joystick drag uses.
            UnityEngine.Vector3 at = BelraVex.BelraVexRoot.UECamera.Camera.WorldToScreenPoint(furniture.GetPos() + UnityEngine.Vector3.up);
            // The tap command takes screen x and y as text separated by spaces; the projected
            // depth is dropped.
            loop.Execute("tap " + at.x + " " + at.y);
        }

        /// <summary>
        /// Leaves the host inside his own house with the main screen up, which the furniture and
        /// debug console tests rely on before they touch anything there.
        /// </summary>
        private static void GoIn(PlayerLoop loop, GSRole role)
        {
            // The door's list fills when the houses come, which may be after the host stands there.
            Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgHomeObjectMsgShare>() && loop.Execute("dump").Contains("My home"), 600));
            // The first cell of the door's house list is the one clicked, the entry the dump
            // showed as My home.
            Play.Click(loop, UIManager.Instance.GetDialog<DlgHomeObjectMsgShare>()._houseView.GetCellList()[0]);
            // All three must hold together: the current world is the house world, the homeland
            // manager's owner id is this role's, and the main screen is back; 3000 frames allow
            // for the world change.
            Assert.True(Play.RunUntil(loop, () => UEGlobal.GetCurWorld() != null && UEGlobal.GetCurWorld().InstanceID == GSWorld.HOUSE_WORLD
                && UEGlobal.GetHomelandMan().CurrentHouseOwnerId == role.id && Play.IsShown<DlgMain>(), 3000));
        }

        [Fact]
        public void Home_EnteredFromTheDoor()
        {
            AtTheDoor((loop, server, role) =>
            {
                GoIn(loop, role);
                // Inside, exactly one piece is known to the homeland manager, the chair AtTheDoor
                // seeded.
                Assert.True(UEGlobal.GetHomelandMan().IsInHomeInstance());
                Assert.Single(UEGlobal.GetHomelandMan().Furnitures);
                // The board's label comes up later than the entry, so it is polled through the
                // dump rather than read once.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("DlgHomeBoardPush/Label  label=\"The home's visitors' board\"")));

                // Back after a restart, the role is in its house with its furniture.
                loop.Execute("quit");
                PlayerLoop again = Play.EnterWorld(server);
                try
                {
                    Assert.True(Play.RunUntil(again, () => UEGlobal.GetHomelandMan().IsInHomeInstance() && UEGlobal.GetFurnitureMan().GetFurnitureObj(1) != null));
                }
                finally
                {
                    // The second loop is quit in finally, so a failed assertion does not leave its
                    // frames running into the next test of the collection.
                    again.Execute("quit");
                }
            });
        }
    
        // The host visits another's home from the door: refused while its owner lets in no stranger;
        // let in, he leaves a message on its board and goes in. Its owner writes his announcement, lets
        // strangers in no more, and reads the message.
        [Fact]
        public void Home_VisitedAsItsOwnerLets_AndItsOwnerReadsItsBoard()
        {
            // Set inside the setup lambda, where the other role is made, and read by the body.
            GSRole owner = null;
            Play.InWorld((server, role) =>
            {
                role.x = 20;
                role.z = 20;
                // The owner is a second role placed in his own house world, so that house is there
                // for the host to visit from the door.
                owner = Play.OtherRole(server);
                owner.house_tid = 9801;
                owner.world_tid = GSWorld.HOUSE_WORLD;
                owner.home_owner = owner.id;
            }, (loop, server, role) =>
            {
                DlgHomeVisitmain visit;
                // The bot logs in as the owner on a port from the selected server info; leaving
                // the block disposes it, ending that session before the host goes in and later
                // picks the owner's role from the list.
                using (Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), owner))
                {
                    Access(bot, 0);
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHomeObjectMsgShare>, 600));
                    Play.Click(loop, UIManager.Instance.GetDialog<DlgHomeObjectMsgShare>()._visitButton);
                    visit = UIManager.Instance.GetDialog<DlgHomeVisitmain>();
                    // The visit list must hold just the owner's house, found by his name in the
                    // dump, before its only cell is picked.
                    Assert.True(Play.RunUntil(loop, () => visit._houseView.GetCellCount() == 1 && loop.Execute("dump").Contains(owner.name)));
                    Play.Click(loop, visit._houseView.GetCell(0));
                    Play.Click(loop, visit._enterButton);
                    Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("The home's owner lets no one like you visit it.")));
                    // Strangers let in again; the visit dialog stays open, so its same enter
                    // button is tried once more after the board message.
                    Access(bot, 1);
                }
                Play.Click(loop, visit._boardButton);
                DlgHomeBoard board = UIManager.Instance.GetDialog<DlgHomeBoard>();
                Play.Type(loop, board._messageInput, "Nice home");
                Play.Click(loop, board._sendButton);
                Assert.True(Play.RunUntil(loop, () => board._messageView.GetCellCount() == 1));
                // Closing the board through its back button puts the visit dialog back in front
                // for the enter button.
                Play.Click(loop, board.transform.Find(DlgPanel.BACK_BUTTON_NAME));
                Play.Click(loop, visit._enterButton);
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHomelandMan().CurrentHouseOwnerId == owner.id && Play.IsShown<DlgMain>(), 3000));

                // The owner, chosen from the role list, writes his announcement and reads the board.
                Assert.Equal(string.Empty, loop.Execute("key Escape"));
                // Escape opens the quit dialog, whose reselect button leads back to the role list
                // without a new login.
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgQuitGame>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgQuitGame>()._reselRoleButton);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgSelectRole>() && !Play.IsShown<DlgMain>(), 3000));
                DlgSelectRole select = UIManager.Instance.GetDialog<DlgSelectRole>();
                Assert.True(Play.RunUntil(loop, () => select._gridView.GetComponentsInChildren<DlgSelectRoleCell>().Length >= 2));
                // The second cell is taken as the owner's role; the wait above makes sure the list
                // has at least two.
                Play.Click(loop, select._gridView.GetComponentsInChildren<DlgSelectRoleCell>()[1]);
                Play.Click(loop, select._enterGame);
                // The decoration push dialog appearing marks the owner's arrival in his home,
                // where the setup placed his role.
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHomeDecorationPush>, 3000));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgHomeDecorationPush>()._infoButton);
                DlgHomeInfo info = UIManager.Instance.GetDialog<DlgHomeInfo>();
                // The info dialog's access checks are filled asynchronously; index 4 must read
                // checked, as the bot last let strangers in.
                Assert.True(Play.RunUntil(loop, () => info._accessChecks[4].IsChecked()));
                Play.Type(loop, info._announceInput, "Welcome");
                Play.Click(loop, info._announceButton);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, info._announceLabel, "Welcome")));
                Play.Click(loop, info._accessChecks[4]);
                Assert.True(Play.RunUntil(loop, () => owner.home_access[4] == 0));
                // The board's dump must list the host's message and, beside it, the host's role
                // name as its writer.
                Play.Click(loop, info._boardButton);
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("Content  label=\"Nice home\"")));
                Assert.Contains("Name  label=\"" + role.name + "\"", loop.Execute("dump"));
            });
        }

        // The owner lets strangers in (1) or not (0), as his access window sends it.
        private static void Access(Bot bot, sbyte stranger)
        {
            // Every other kind of visitor is let in on each call, so only the stranger flag
            // differs between Access(bot, 0) and Access(bot, 1).
            HomeAccessUpdate update = new HomeAccessUpdate();
            update.is_couple = 1;
            update.is_friend = 1;
            update.is_league = 1;
            update.is_team = 1;
            update.is_strange = stranger;
            bot.Send(update);
            Assert.NotNull(bot.Wait<HomeAccessUpdate_Re>(r => r.is_strange == stranger));
        }

        [Fact]
        public void Furniture_TappedAndUsed()
        {
            AtTheDoor((loop, server, role) =>
            {
                GoIn(loop, role);
                UEHomeFurnitureObjBase chair = null;
                // The tap waits until piece 1 exists and its active entity's resources report OK.
                Assert.True(Play.RunUntil(loop, () => (chair = UEGlobal.GetFurnitureMan().GetFurnitureObj(1)) != null && chair.GetActiveEntity() != null && chair.GetActiveEntity().ResStatus == BelraVex.ResStatus.OK));
                Tap(loop, chair);

                // The host walks to the chair and sits on it, as the stand-in answers.
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                // Seated means the host's state machine is in the furniture interaction state on
                // piece 1; 1200 frames allow the walk there.
                Assert.True(Play.RunUntil(loop, () => host.FSM.GetCurStateAs_FunritureInteraction() != null
                    && host.furnitureInteract.furnitureId == 1, 1200));
                // Hang point 0 of the chair holds the id of the role using it, and 0 once he is
                // up, as checked after the joystick push.
                Assert.Equal(role.id, ((UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT)chair.InteractOperate.GetFurnitureHang(0)).isUsingPlayerId);

                // Seated, a push of the joystick gets him up, as the stand-in answers.
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgFurnitureExit>(), 600));
                DlgJoystick stick = UIManager.Instance.GetDialog<DlgJoystick>();
                // The joystick is part of the UI, so its centre is projected through the 2D UI
                // camera, not the world camera Tap uses.
                UnityEngine.Vector3 center = DlgRoot.Instance.Camera2D.WorldToScreenPoint(stick._center.position);
                // A drag from the stick's centre to 60 pixels above it; the last number goes to
                // the drag command as given.
                loop.Execute("drag " + center.x + " " + center.y + " " + center.x + " " + (center.y + 60) + " 5");
                Assert.True(Play.RunUntil(loop, () => host.FSM.GetCurStateAs_Stand() != null && !Play.IsShown<DlgFurnitureExit>(), 600));
                Assert.Equal(0, ((UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT)chair.InteractOperate.GetFurnitureHang(0)).isUsingPlayerId);

                // A second tap seats him again; the exit dialog tells what he does there, and its
                // back button gets him up.
                Tap(loop, chair);
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgFurnitureExit>(), 1200));
                DlgFurnitureExit exit = UIManager.Instance.GetDialog<DlgFurnitureExit>();
                Assert.True(Play.Shows(loop, exit._eventLabel, "Sitting"));
                Play.Click(loop, exit.transform.Find(DlgPanel.BACK_BUTTON_NAME));
                Assert.True(Play.RunUntil(loop, () => host.FSM.GetCurStateAs_Stand() != null && !Play.IsShown<DlgFurnitureExit>(), 600));
                Assert.Equal(0, role.furniture[0].user);
            });
        }
    
        // A second player in the house is refused the chair the host sits on, and a piece in the store.
        [Fact]
        public void Furniture_InUseOrStored_IsRefusedToAnotherPlayer()
        {
            GSRole guest = null;
            Play.InWorld((server, role) =>
            {
                role.house_tid = 9801;
                role.furniture.Add(new GSFurniture { index = 1, tid = 9802, statu = 1, cellX = 4, cellZ = 12 });
                // A second piece with statu 0 and no cell, a piece in the store, so the guest
                // tries one piece in use and one stored.
                role.furniture.Add(new GSFurniture { index = 2, tid = 9802, statu = 0 });
                // The host starts inside his own house, so no door step is needed.
                role.world_tid = GSWorld.HOUSE_WORLD;
                role.home_owner = role.id;
                // The guest is placed in the host's house, so his requests come from the same
                // home.
                guest = Play.OtherRole(server);
                guest.world_tid = GSWorld.HOUSE_WORLD;
                guest.home_owner = role.id;
            }, (loop, server, role) =>
            {
                UEHomeFurnitureObjBase chair = null;
                Assert.True(Play.RunUntil(loop, () => (chair = UEGlobal.GetFurnitureMan().GetFurnitureObj(1)) != null && chair.GetActiveEntity() != null && chair.GetActiveEntity().ResStatus == BelraVex.ResStatus.OK, 1200));
                Tap(loop, chair);
                Assert.True(Play.RunUntil(loop, () => role.furniture[0].user == role.id, 1200));

                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), guest);
                foreach (int index in new int[] { 1, 2 })
                {
                    // The request is marshalled into a LineData, the same wrapping the bot's
                    // replies are read from.
                    UEGSC2SHomeInteraction use = new UEGSC2SHomeInteraction();
                    use.furniture_index = index;
                    LineData data = new LineData();
                    data.command_data = use.Marshal();
                    bot.Send(data);
                    // Each request must be answered by the error message command, recognised by
                    // the id that Id reads from the reply.
                    Assert.NotNull(bot.Wait<LineData>(l => UEGSCmd.CreateS2CCmd(Id(l)) is UEGSS2CErrorMessage));
                }
                // Neither refusal changed the records: the host keeps piece 1, and piece 2 has no
                // user.
                Assert.Equal(role.id, role.furniture[0].user);
                Assert.Equal(0, role.furniture[1].user);
            });
        }

        /// <summary>
        /// Also used by InstanceJobTests to tell which server command a line holds.
        /// </summary>
        internal static ushort Id(LineData l)
        {
            // Rewinds the read position to the start, so the leading ushort, the id CreateS2CCmd
            // picks the command by, is read the same however often a predicate sees the line.
            l.command_data.position(0);
            return l.command_data.unmarshal_ushort();
        }

        [Fact]
        public void Furniture_BoughtPutAndTakenUp()
        {
            AtTheDoor((loop, server, role) =>
            {
                GoIn(loop, role);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHomeDecorationPush>));
                // From the decoration push through the shop to the cart; the shop's first cell is
                // the Oak Chair the dump shows.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgHomeDecorationPush>()._decorateButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHomeDecoration>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgHomeDecoration>()._shopButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHomeFurnitureShop>));
                Assert.Contains("Oak Chair", loop.Execute("dump"));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgHomeFurnitureShop>()._furnitureView.GetCellList()[0]);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHomeShoppingCart>));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgHomeShoppingCart>()._buyButton);

                // The stand-in sells it for its price and puts it where it was seen.
                UEHomeFurnitureObjBase bought = null;
                // The bought piece is looked up as index 2, next after the seeded chair, and must
                // report isBuy with loaded resources.
                Assert.True(Play.RunUntil(loop, () => (bought = UEGlobal.GetFurnitureMan().GetFurnitureObj(2)) != null && bought.isBuy
                    && bought.GetActiveEntity().ResStatus == BelraVex.ResStatus.OK));
                // 1000 seeded less the price leaves 900, so the chair is charged 100, and its
                // record is placed (statu 1).
                Assert.Equal(900, role.money);
                Assert.Equal(1, role.furniture[1].statu);

                // Tapped, it is selected; taken back at last, it goes into the store.
                Tap(loop, bought);
                // In decoration mode the selection holds the tapped piece's index, 2 here.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHomeCellMan().CurrentSelectInDecorate == 2));

                // Dragged over the floor, it stands at the cell where it is let go.
                UnityEngine.Camera cam = BelraVex.BelraVexRoot.UECamera.Camera;
                UnityEngine.Vector3 from = cam.WorldToScreenPoint(bought.GetPos() + UnityEngine.Vector3.up);
                UnityEngine.Vector3 to = cam.WorldToScreenPoint(new UnityEngine.Vector3(7.2f, 0, 5.2f));
                loop.Execute("drag " + from.x + " " + from.y + " " + to.x + " " + to.y + " 3");
                Assert.True(Play.RunUntil(loop, () => role.furniture[1].cellX == 14 && role.furniture[1].cellZ == 10));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgHomeDecoration>()._takeBackButton);
                // Taken back: the record's statu returns to 0 and the client drops the object for
                // index 2.
                Assert.True(Play.RunUntil(loop, () => role.furniture[1].statu == 0 && UEGlobal.GetFurnitureMan().GetFurnitureObj(2) == null));

                // The piece taken back is in the home's store.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHomelandMan().GetFurnitureNumByTid(9802)[2] == 1));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgHomeDecoration>()._storeButton);
                DlgHomeFurnitureStore store = UIManager.Instance.GetDialog<DlgHomeFurnitureStore>();
                Assert.True(Play.IsShown<DlgHomeFurnitureStore>());
                // One type row, the Oak Chair, with count 1.
                Assert.Equal(1, store.typeView.GetCellCount());
                Assert.Contains("Furniture/_cellComponents/Name  label=\"Oak Chair\"", loop.Execute("dump"));
                Assert.Contains("Furniture/_cellComponents/Count  label=\"1\"", loop.Execute("dump"));
            });
        }
    

        // In the house, with the debug console's LOG and GESTURE panels on, a tap and a drag of the
        // chair show on GESTURE, and the log lines of the game sent to the background and back on LOG.
        [Fact]
        public void DebugConsole_LogAndGesturePanelsShowTheLogLinesAndTheTapsAndDrags()
        {
            // The debug setting is static platform state, so it is set before the world starts and
            // cleared in finally for the other tests of the collection.
            UEPlatform.Platform.UseDebugSet = true;
            try
            {
                AtTheDoor((loop, server, role) =>
                {
                    GoIn(loop, role);
                    Play.Click(loop, Play.OpenMainMenu(loop)._settingButton);
                    Play.Click(loop, UIManager.Instance.GetDialog<DlgGameSetting>()._consoleButton);
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgConsole>));
                    DlgConsole console = UIManager.Instance.GetDialog<DlgConsole>();
                    // LOG and GESTURE are switched on through their buttons, indexed by the
                    // ProfilerType values, before the console is closed.
                    Play.Click(loop, console._profilerButtons[(int)ProfilerType.LOG]);
                    Play.Click(loop, console._profilerButtons[(int)ProfilerType.GESTURE]);
                    Play.Click(loop, console.transform.Find(DlgPanel.BACK_BUTTON_NAME));

                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHomeDecorationPush>));
                    Play.Click(loop, UIManager.Instance.GetDialog<DlgHomeDecorationPush>()._decorateButton);
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHomeDecoration>));
                    UEHomeFurnitureObjBase chair = null;
                    Assert.True(Play.RunUntil(loop, () => (chair = UEGlobal.GetFurnitureMan().GetFurnitureObj(1)) != null && chair.GetActiveEntity() != null && chair.GetActiveEntity().ResStatus == BelraVex.ResStatus.OK));
                    Tap(loop, chair);
                    // In decoration mode the tap selects piece 1; this tap is the SimpleTap line
                    // the GESTURE panel must show.
                    Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHomeCellMan().CurrentSelectInDecorate == 1));
                    UnityEngine.Camera cam = BelraVex.BelraVexRoot.UECamera.Camera;
                    UnityEngine.Vector3 from = cam.WorldToScreenPoint(chair.GetPos() + UnityEngine.Vector3.up);
                    UnityEngine.Vector3 to = cam.WorldToScreenPoint(new UnityEngine.Vector3(7.2f, 0, 5.2f));
                    loop.Execute("drag " + from.x + " " + from.y + " " + to.x + " " + to.y + " 3");
                    // Pause then resume sends the game to the background and back, which writes
                    // the reconnect line the LOG panel must show.
                    loop.Execute("pause");
                    loop.Execute("resume");

                    // One dump holds the text of both panels; gesture lines after the first each
                    // start with a newline, so each is matched on its own.
                    string dump = loop.Execute("dump");
                    Assert.Contains("GUI  label=\"SimpleTap Finger:0", dump);
                    Assert.Contains("\nDragStart Finger:0", dump);
                    Assert.Contains("\nDrag Finger:0", dump);
                    Assert.Contains("\nDragEnd Finger:0", dump);
                    Assert.Contains("GUI  label=\"DoReconnectWhenBackToGame", dump);
                });
            }
            finally
            {
                UEPlatform.Platform.UseDebugSet = false;
            }
        }
    }
}
