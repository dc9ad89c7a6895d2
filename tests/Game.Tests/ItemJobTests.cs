/*
 * Drives the game client through its item screens against a local server and checks both sides of
 * each job. Each test seeds the server-side role in a give callback, then clicks dialogs in the
 * body and polls until the role's fields and the UI dump agree. The private helpers chain: InWorld
 * wraps Play.InWorld with one more wait, OpenEquipMain leads into ReinforceFirstWorn and OpenWing,
 * and Notified reads the notice label from the dump. Nearly every check goes through Play.RunUntil
 * and re-reads the dump on each poll, because client and server answer on later loop turns. The
 * Network collection keeps xUnit from running these tests in parallel with the rest of that
 * collection.
 */
using System;
using System.Text.RegularExpressions;
using Player;
using Xunit;

namespace Game.Tests
{
    // The item jobs from the main screen: the bag, the equipment and its growth systems.
    [Collection("Network")]
    public class ItemJobTests
    {
        // As Play.InWorld; the role's packs, money and cool times come just after the main screen.
        private static void InWorld(Action<GSServer, GSRole> give, Action<PlayerLoop, GSServer, GSRole> body)
        {
            // Only the body is wrapped. give goes to Play.InWorld unchanged, so the extra wait
            // falls between Play.InWorld's own setup and the test's first click.
            Play.InWorld(give, (loop, server, role) =>
            {
                // The cool-time manager holding entry 10 is taken as the sign that the late login
                // data has arrived. The null test on GetCoolTimeMan comes first, so the poll does
                // not dereference a manager that is not yet created. A timeout of 3000 fails the
                // test here, and body never runs.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetCoolTimeMan() != null && UEGlobal.GetCoolTimeMan().GetCoolTime(10) != null, 3000));
                body(loop, server, role);
            });
        }

        // The equipment window, from the main screen's menu.
        private static DlgEquipMain OpenEquipMain(PlayerLoop loop)
        {
            // The button is taken from the menu that OpenMainMenu returns. The wait that follows
            // makes sure the dialog Dlg then fetches is the one actually shown.
            Play.Click(loop, Play.OpenMainMenu(loop)._equipButton);
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquipMain>));
            return Dlg<DlgEquipMain>();
        }

        /// <summary>
        /// Fetches the dialog instance of type T from UIManager. Most callers first wait on
        /// Play.IsShown for T. DlgInventory and DlgEquipHoverOperation are read while a sibling or
        /// parent dialog is the one waited on.
        /// </summary>
        private static T Dlg<T>() where T : DlgChild
        {
            return UIManager.Instance.GetDialog<T>();
        }

        [Fact]
        public void Bag_ArrangeMergesTheStacksAndSortsThem()
        {
            InWorld((server, role) =>
            {
                // Three stacks in slots 2, 4 and 7. Item 5001 is split into stacks of 5 and 4, so
                // an arrange should leave it as one stack of 9.
                role.pack.Add(new GSItem { slot = 2, tid = 5002, count = 2 });
                role.pack.Add(new GSItem { slot = 4, tid = 5001, count = 5 });
                role.pack.Add(new GSItem { slot = 7, tid = 5001, count = 4 });
            }, (loop, server, role) =>
            {
                // Slot 7 holds the last seeded stack, so waiting for it in the client means the
                // bag opens with all three stacks.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 7) != null));
                Play.Click(loop, Dlg<DlgMain>().BagBtn);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgInventory>));
                DlgInventory bag = Dlg<DlgInventory>();
                Play.Click(loop, bag._tabView.transform.Find("ItemTab"));
                // The Slot7 count label in the dump shows the item grid has drawn the seeded
                // stacks. Arrange must not be pressed before that.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("Slot7/_countLabel  label=\"4\"")));
                Play.Click(loop, bag.ArrangeBtn);

                // After Arrange the server pack has two entries. The 5002 stack moves from slot 2
                // to slot 1, and the pair of 5001 stacks (5 + 4) becomes one.
                Assert.True(Play.RunUntil(loop, () => role.pack.Count == 2 && role.pack.Find(i => i.tid == 5002).slot == 1));
                // The grid now shows the merged count, 5 + 4 = 9.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_uiGridBase/Slot/_countLabel  label=\"9\"")));
                // Read without polling, because the server pack has already settled by the
                // previous waits: 5001 sits ahead of 5002, at slot 0.
                Assert.Equal(0, role.pack.Find(i => i.tid == 5001).slot);
            });
        }

        [Fact]
        public void Equip_WornFromTheBagAndTakenOffFromTheEquipmentBeside_AndAPlayerInSightSeenWearingHis()
        {
            // The sword is for the first profession.
            InWorld((server, role) =>
            {
                role.prof = 0;
                // The sword sits in equip_pack slot 0, which is the first cell of the equipment
                // tab that the test clicks.
                role.equip_pack.Add(new GSItem { slot = 0, tid = 1001, count = 1 });
            }, (loop, server, role) =>
            {
                Play.Click(loop, Dlg<DlgMain>().BagBtn);
                // The bag button is followed by a wait on DlgEquip, not on DlgInventory. The
                // inventory is then fetched without its own wait.
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquip>));
                DlgInventory bag = Dlg<DlgInventory>();
                Play.Click(loop, bag._tabView.transform.Find("EquipTab"));
                // An icon sprite in the grid means the equipment tab has drawn the sword before
                // its cell is clicked.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_uiGridBase/Slot/_iconSprite")));
                Play.Click(loop, bag._itemView.GetCell(0));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquipHover>));
                Assert.Contains("DlgEquipHoverMsg/_name  label=\"Iron Sword\"", loop.Execute("dump"));
                // The put-on button lives in the hover's child operation dialog, which is reached
                // through GetDialog.
                Play.Click(loop, Dlg<DlgEquipHover>().GetDialog<DlgEquipHoverOperation>()._putOnBtn);

                // Both server lists change together: one item worn and the equip pack empty.
                Assert.True(Play.RunUntil(loop, () => role.equipment.Count == 1 && role.equip_pack.Count == 0));
                // The icon on DlgEquip's Slot0 shows that the client has taken in the swap.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("DlgEquip/EquipView/Slot0/_iconSprite")));

                DlgEquip worn = Dlg<DlgEquip>();
                Play.Click(loop, worn.EquipView.GetCell(0));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquipHover>));
                // TakeOffBtn acts on the worn cell selected just above. The hover has to be up
                // first, which is why the test waits on it.
                Play.Click(loop, worn.TakeOffBtn);
                Assert.True(Play.RunUntil(loop, () => role.equipment.Count == 0 && role.equip_pack.Count == 1));
                // The worn slot's icon disappearing is the client side of the take-off.
                Assert.True(Play.RunUntil(loop, () => !loop.Execute("dump").Contains("DlgEquip/EquipView/Slot0/_iconSprite")));

                // A player in sight puts on his sword: the host sees him wear it.
                GSRole other = Play.OtherRole(server);
                // The second role gets the same sword, unworn, before its bot connects.
                other.equip_pack.Add(new GSItem { slot = 0, tid = 1001, count = 1 });
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other);
                // TestCheckHaveWeapon is read only after EquipInfoReady, so the host's copy of the
                // other player's equipment is in place before it is checked.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetElsePlayer(other.id) != null && UEGlobal.GetElsePlayer(other.id).EquipInfoReady));
                // He starts without a weapon, so the later true can only come from the swap the
                // bot sends.
                Assert.False(UEGlobal.GetElsePlayer(other.id).TestCheckHaveWeapon());
                // Only the two packs are set on the swap message. Its other fields keep their
                // default values, and the sword sits at slot 0 of the equip pack.
                UEGSC2SSwapItem wear = new UEGSC2SSwapItem();
                wear.src_pack = IVTR_TYPE.IVTR_EQUIP_PACK;
                wear.dst_pack = IVTR_TYPE.IVTR_EQUIPMENT;
                // The marshalled message travels in a LineData's command_data, which is the form
                // bot.Send takes.
                LANRAREL.LineData line = new LANRAREL.LineData();
                line.command_data = wear.Marshal();
                bot.Send(line);
                // The host's view of the other player changes with nothing further sent by the
                // host's client.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetElsePlayer(other.id).TestCheckHaveWeapon()));
            });
        }

        // The reinforce page, from the equipment window, on the first worn item.
        private static DlgEquipReinforce ReinforceFirstWorn(PlayerLoop loop)
        {
            OpenEquipMain(loop);
            // The reinforce page is waited for with no tab click, so it is the page the equipment
            // window opens on.
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquipReinforce>));
            DlgEquipReinforce reinforce = Dlg<DlgEquipReinforce>();
            // The cell's IvtrItem is filled only once the worn items load. Clicking before that
            // would select an empty cell.
            Assert.True(Play.RunUntil(loop, () => reinforce._equipGridView.GetCell(0).GetComponent<DlgInventoryItem>().IvtrItem != null));
            // Selecting the worn item fills the cost panel. The page is returned so callers can
            // reach its button and grid.
            Play.Click(loop, reinforce._equipGridView.GetCell(0));
            return reinforce;
        }

        [Fact]
        public void Reinforce_RaisesTheWornSwordAndIsRefusedWithoutStonesOrGold()
        {
            InWorld((server, role) =>
            {
                // Level 5 with 1000 gold. The ring at slot 1 is already +4, and the single 5001
                // stone pays only for the sword's first step.
                role.money = 1000;
                role.level = 5;
                role.equipment.Add(new GSItem { slot = 0, tid = 1001, count = 1 });
                role.equipment.Add(new GSItem { slot = 1, tid = 1002, count = 1, reinforce = 4 });
                role.equip_pack.Add(new GSItem { slot = 3, tid = 5001, count = 1 });
            }, (loop, server, role) =>
            {
                DlgEquipReinforce reinforce = ReinforceFirstWorn(loop);
                // At +0 the panel shows the first step's cost, not the upper limit.
                string dump = loop.Execute("dump");
                // The first step costs 100 gold, which is what the NormalCon label shows.
                Assert.Contains("NormalCon/_needMoneyLabel  label=\"100\"", dump);
                Assert.DoesNotContain("UpperlimitCon", dump);
                Play.Click(loop, reinforce._reinforceBtn);
                Assert.True(Play.RunUntil(loop, () => role.equipment[0].reinforce == 1));
                // 1000 - 100 = 900 gold, and the one stone is gone from equip_pack.
                Assert.Equal(900, role.money);
                Assert.Empty(role.equip_pack);
                // The stone counter on the page drops to 0 with the server.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_haveNumLabel  label=\"0\"")));

                // The next level needs two stones: the button tells the player so and sends nothing.
                Play.Click(loop, reinforce._reinforceBtn);
                // The check waits for the notice text itself.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_notifyLabel  label=\"Not enough Enhance Stone.\"")));
                // The sword stays at +1 on the server.
                Assert.Equal(1, role.equipment[0].reinforce);

                // The ring at +4/4, the level-5 role's limit: the tip names the level that lifts it.
                Play.Click(loop, reinforce._equipGridView.GetCell(1));
                Play.Click(loop, reinforce._reinforceBtn);
                // The role is level 5 and the tip names level 7.
                Assert.True(Notified(loop, "Reach level 7 to enhance further."));
            });

            // With the stone but not the step's gold, the refusal says so.
            InWorld((server, role) =>
            {
                // 50 gold is under the 100 that the +0 step costs, while the one stone covers the
                // step's material.
                role.money = 50;
                role.equipment.Add(new GSItem { slot = 0, tid = 1001, count = 1 });
                role.equip_pack.Add(new GSItem { slot = 3, tid = 5001, count = 1 });
            }, (loop, server, role) =>
            {
                // ReinforceFirstWorn hands back the page with the sword selected, so its button is
                // pressed at once.
                Play.Click(loop, ReinforceFirstWorn(loop)._reinforceBtn);
                Assert.True(Notified(loop, "Not enough gold."));
                // The refused step leaves the sword at +0.
                Assert.Equal(0, role.equipment[0].reinforce);
            });
        }

        [Fact]
        public void Recast_TakesItsCostAndKeepsTheRolledAddonOnConfirm()
        {
            InWorld((server, role) =>
            {
                // 600 gold and two stones: exactly what the recast spends, leaving 100 gold and no
                // stones.
                role.money = 600;
                role.equipment.Add(new GSItem { slot = 0, tid = 1001, count = 1 });
                role.equip_pack.Add(new GSItem { slot = 0, tid = 5001, count = 2 });
            }, (loop, server, role) =>
            {
                OpenEquipMain(loop);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquipStrengthen>));
                // The tab cell index is the recast value of ChildPanelEnum cast to int.
                Play.Click(loop, Dlg<DlgEquipStrengthen>().TabView.GetCell((int)DlgEquipStrengthen.ChildPanelEnum.recast));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquipRecast>));
                DlgEquipRecast recast = Dlg<DlgEquipRecast>();
                Assert.True(Play.RunUntil(loop, () => recast.EquipView.GetCell(0).GetComponent<DlgInventoryItem>().IvtrItem != null));
                Play.Click(loop, recast.EquipView.GetCell(0));
                // The material cell shows the two seeded stones as held.
                Assert.Contains("MaterialView/Material/_cellComponents/Have  label=\"2\"", loop.Execute("dump"));
                Play.Click(loop, recast.RecastBtn);

                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquipRecastConfirm>));
                DlgEquipRecastConfirm confirm = Dlg<DlgEquipRecastConfirm>();
                // The cost is taken when the roll is made, before the confirm: 600 - 500 = 100
                // gold, and both stones are spent.
                Assert.Equal(100, role.money);
                Assert.Empty(role.equip_pack);
                // recast_addon holds the rolled addon until the confirm, and addon receives it
                // only after ConfirmBtn.
                int rolled = role.equipment[0].recast_addon;
                // Either roll passes: 201 must read as attack and any other as defence.
                Assert.Contains(rolled == 201 ? "Raises attack" : "Raises defence", loop.Execute("dump"));
                Play.Click(loop, confirm.ConfirmBtn);
                Assert.True(Play.RunUntil(loop, () => !Play.IsShown<DlgEquipRecastConfirm>()));
                // After the confirm, addon equals the roll and recast counts one use.
                Assert.Equal(rolled, role.equipment[0].addon);
                Assert.Equal(1, role.equipment[0].recast);
            });
        }

        [Fact]
        public void Gem_InlaidAndRemovedAndASecondOfOneKindRefused()
        {
            InWorld((server, role) =>
            {
                role.money = 1000;
                role.equipment.Add(new GSItem { slot = 0, tid = 1001, count = 1 });
                // Two unbound rubies, tid 2001, in the normal pack.
                role.pack.Add(new GSItem { slot = 0, tid = 2001, count = 2 });
            }, (loop, server, role) =>
            {
                DlgEquipMain main = OpenEquipMain(loop);
                Play.Click(loop, main.GetTabCell(DlgEquipMain.ChildPanelEnum.gem));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgGemInlay>));
                DlgGemInlay inlay = Dlg<DlgGemInlay>();
                // 0/2 means the sword has two gem slots and none is filled.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("Equip0/_gemNumLabel  label=\"0/2\"")));
                // Equipment, then gem slot, then gem: the clicks must come in this order to choose
                // where the ruby goes.
                Play.Click(loop, inlay.EquipView.GetCell(0));
                Play.Click(loop, inlay.GemSlotView.GetCell(0));
                Play.Click(loop, inlay.GemView.GetCell(0));
                // The unbound ruby asks to be bound first.
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMsgBox>));
                // OK on the bind prompt lets the inlay go on.
                Play.Click(loop, Dlg<DlgMsgBox>()._okButton);
                // gems is null until the first inlay, and the null test keeps the poll from
                // throwing.
                Assert.True(Play.RunUntil(loop, () => role.equipment[0].gems != null && role.equipment[0].gems[0] == 2001));
                // The inlay costs 100: 1000 - 100 = 900.
                Assert.Equal(900, role.money);
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("Equip0/_gemNumLabel  label=\"1/2\"")));

                // The second ruby is refused: the equipment takes one gem of a kind.
                Play.Click(loop, inlay.GemSlotView.GetCell(1));
                Play.Click(loop, inlay.GemView.GetCell(0));
                // The expected text comes from the string table key, so the check follows whatever
                // that key holds.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_notifyLabel  label=\"" + UEGlobal.GetString("GEM_INLAY_ERRO_REPEAT") + "\"")));
                // The second slot stays empty on the server.
                Assert.Equal(0, role.equipment[0].gems[1]);

                // The slot cell's own unlay button removes the ruby from slot 0.
                Play.Click(loop, inlay.GemSlotView.GetCell(0).GetComponent<DlgGemSlotItem>()._unlayButton);
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("Equip0/_gemNumLabel  label=\"0/2\"")));
                Assert.Equal(0, role.equipment[0].gems[0]);
                // Removal costs 50: 900 - 50 = 850.
                Assert.Equal(850, role.money);
                // The pack holds 2 rubies again, so the removed one came back to it.
                Assert.Equal(2, role.pack.Find(i => i.tid == 2001).count);
            });
        }

        [Fact]
        public void Wing_TheTrainedWingIsWornWithTheSwitchButtonAndItsQuenchNeedsTheElementFeather()
        {
            InWorld((server, role) =>
            {
                // Wing 3001 is seeded in wings with the value 2, so the switch button appears
                // without any unlock.
                role.wings[3001] = 2;
                role.money = 100;
                // 100 gold and one stone, but no Element Feather, so the later quench can only be
                // refused.
                role.equip_pack.Add(new GSItem { slot = 0, tid = 5001, count = 1 });
            }, (loop, server, role) =>
            {
                DlgEquipMain main = OpenEquipMain(loop);
                Play.Click(loop, main.GetTabCell(DlgEquipMain.ChildPanelEnum.wing));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgWing>));
                DlgWing wing = Dlg<DlgWing>();
                Assert.True(Play.RunUntil(loop, () => wing._switchButton.gameObject.activeSelf));
                Assert.Contains("Feather Wing", loop.Execute("dump"));
                Play.Click(loop, wing._switchButton);
                // The host's WingID and the server role's wing both become 3001.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPlayer().WingID == 3001));
                Assert.Equal(3001, role.wing);

                // The quench tab is picked by casting the WingTab value to its cell index.
                Play.Click(loop, Dlg<DlgWingMain>()._secondLevelView.GetCell((int)DlgWingMain.WingTab.WingQuenching));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgWingRefinement>));
                Play.Click(loop, Dlg<DlgWingRefinement>()._quenchButton);
                Assert.True(Notified(loop, "Not enough Element Feather."));
                // Money is still 100: the refused quench charged nothing.
                Assert.Equal(100, role.money);
            });
        }

        // The wing page, from the equipment window's wing tab.
        private static DlgWing OpenWing(PlayerLoop loop)
        {
            // Reuses OpenEquipMain and clicks its wing tab, then waits for the wing page before
            // returning it.
            Play.Click(loop, OpenEquipMain(loop).GetTabCell(DlgEquipMain.ChildPanelEnum.wing));
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgWing>));
            return Dlg<DlgWing>();
        }

        private static bool Notified(PlayerLoop loop, string text)
        {
            // Polls the dump for the notice label holding exactly text. It returns the RunUntil
            // result, so the caller's Assert.True fails on timeout.
            return Play.RunUntil(loop, () => loop.Execute("dump").Contains("_notifyLabel  label=\"" + text + "\""));
        }

        [Fact]
        public void Wing_UnlockedTrainedBrokenThroughAndQuenchedEachPaidFromTheRolesState()
        {
            InWorld((server, role) =>
            {
                role.level = 10;
                // 2100 gold and 7 stones pay for the whole path: unlock, two training steps, the
                // break and one quench, with 0 gold left.
                role.money = 2100;
                role.equip_pack.Add(new GSItem { slot = 0, tid = 5001, count = 7 });
                role.pack.Add(new GSItem { slot = 0, tid = 3001, count = 1 });
            }, (loop, server, role) =>
            {
                DlgWing wing = OpenWing(loop);
                // Before any unlock, wings has no 3001 entry and the unlock button is the one
                // shown.
                Assert.True(Play.RunUntil(loop, () => wing._unlockButton.gameObject.activeInHierarchy));
                Play.Click(loop, wing._unlockButton);
                Assert.True(Play.RunUntil(loop, () => wing._trainButton.gameObject.activeInHierarchy));
                // The unlock enters wing 3001 at 0 and takes 1000 gold: 2100 - 1000 = 1100.
                Assert.Equal(0, role.wings[3001]);
                Assert.Equal(1100, role.money);

                // Each training step takes two stones and raises the first attribute below its most.
                Play.Click(loop, wing._trainButton);
                // The first step raises attribute 1 to 5.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_attrLabels/Attr1  label=\"5\"")));
                Play.Click(loop, wing._trainButton);
                // After the second step the break button appears in place of training.
                Assert.True(Play.RunUntil(loop, () => wing._breakButton.gameObject.activeInHierarchy));
                Assert.Contains("_attrLabels/Attr2  label=\"3\"", loop.Execute("dump"));
                Play.Click(loop, wing._breakButton);
                Assert.True(Play.RunUntil(loop, () => role.wing == 3001 && wing._switchButton.gameObject.activeInHierarchy));
                // The two steps and the break together took 1000 gold: 1100 - 1000 = 100.
                Assert.Equal(100, role.money);
                // Of 7 stones, 1 went on the unlock, 2 + 2 on training and 1 on the break, which
                // leaves 1.
                Assert.Equal(1, role.equip_pack[0].count);
                // The broken wing reads as after a new login: its stage and attribute values.
                Assert.True(Play.Shows(loop, wing._stageLabel, "2"));
                Assert.True(Play.Shows(loop, wing._attrLabels[0], "5"));
                Assert.True(Play.Shows(loop, wing._attrLabels[1], "3"));

                Play.Click(loop, Dlg<DlgWingMain>()._secondLevelView.GetCell((int)DlgWingMain.WingTab.WingQuenching));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgWingRefinement>));
                DlgWingRefinement quench = Dlg<DlgWingRefinement>();
                Play.Click(loop, quench._quenchButton);
                // A non-empty result label means the quench has rolled.
                Assert.True(Play.RunUntil(loop, () => quench._resultLabel.text != string.Empty));
                // Any of five elements and any number pass, since the roll is not fixed.
                Assert.Matches("_resultLabel  label=\"(Water|Fire|Wind|Light|Dark) damage \\+[0-9]+\"", loop.Execute("dump"));
                // The quench took the last 100 gold.
                Assert.Equal(0, role.money);
                Play.Click(loop, quench._confirmButton);
                // The point label reads 1 once the confirm is taken.
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, quench._pointLabel, "1")));
                // The confirmed roll is stored in role.vars under the first quench key.
                Assert.True(role.vars.ContainsKey("wing.3001.q0.type"));

                // Without a stone the next quench is refused.
                Play.Click(loop, quench._quenchButton);
                Assert.True(Notified(loop, "Not enough Enhance Stone."));
                // No second quench entry is written after the refusal.
                Assert.False(role.vars.ContainsKey("wing.3001.q1.type"));
            });
        }

        [Fact]
        public void Wing_APartlyTrainedWingIsTrainedOnAfterANewLogin()
        {
            InWorld((server, role) =>
            {
                role.level = 10;
                role.wings[3001] = 0;
                // wings holds 3001 at 0 and the var for step 0 is set, so the role starts with one
                // training step done.
                role.vars["wing.3001.0"] = 1;
                role.equip_pack.Add(new GSItem { slot = 0, tid = 5001, count = 2 });
            }, (loop, server, role) =>
            {
                DlgWing wing = OpenWing(loop);
                Assert.True(Play.RunUntil(loop, () => wing._trainButton.gameObject.activeInHierarchy));
                // With one step done the break is not offered yet.
                Assert.False(wing._breakButton.gameObject.activeInHierarchy);
                Play.Click(loop, wing._trainButton);
                // Two stones pay for one step, which writes the var for step 1.
                Assert.True(Play.RunUntil(loop, () => role.vars.ContainsKey("wing.3001.1")));
            });
        }

        [Fact]
        public void Wing_UnlockBelowItsLevelTrainAndBreakRefusedWithoutTheirMeans()
        {
            InWorld((server, role) =>
            {
                // Level 9, one level under the unlock's level 10.
                role.level = 9;
                role.money = 1000;
                role.equip_pack.Add(new GSItem { slot = 0, tid = 5001, count = 1 });
            }, (loop, server, role) =>
            {
                DlgWing wing = OpenWing(loop);
                Assert.True(Play.RunUntil(loop, () => wing._unlockButton.gameObject.activeInHierarchy));
                Play.Click(loop, wing._unlockButton);
                Assert.True(Notified(loop, "Opens at level 10."));
                // Nothing was unlocked: wings stays empty.
                Assert.Empty(role.wings);
            });

            // One stone is left after the activation; a training step takes two.
            InWorld((server, role) =>
            {
                role.level = 10;
                role.money = 1000;
                role.equip_pack.Add(new GSItem { slot = 0, tid = 5001, count = 2 });
            }, (loop, server, role) =>
            {
                DlgWing wing = OpenWing(loop);
                Assert.True(Play.RunUntil(loop, () => wing._unlockButton.gameObject.activeInHierarchy));
                Play.Click(loop, wing._unlockButton);
                Assert.True(Play.RunUntil(loop, () => wing._trainButton.gameObject.activeInHierarchy));
                Play.Click(loop, wing._trainButton);
                Assert.True(Notified(loop, "Not enough Enhance Stone."));
                // The refused step writes no var for step 0.
                Assert.False(role.vars.ContainsKey("wing.3001.0"));
            });

            // A fully trained wing waits for its break, which the role cannot pay.
            InWorld((server, role) =>
            {
                // Both step vars are set, and no money is seeded, so only the break button shows
                // and its gold is short.
                role.level = 10;
                role.wings[3001] = 0;
                role.vars["wing.3001.0"] = 1;
                role.vars["wing.3001.1"] = 1;
                role.equip_pack.Add(new GSItem { slot = 0, tid = 5001, count = 1 });
            }, (loop, server, role) =>
            {
                DlgWing wing = OpenWing(loop);
                Assert.True(Play.RunUntil(loop, () => wing._breakButton.gameObject.activeInHierarchy));
                Play.Click(loop, wing._breakButton);
                Assert.True(Notified(loop, "Not enough gold."));
                // The wing stays at 0 in wings after the refusal.
                Assert.Equal(0, role.wings[3001]);
            });
        }

        [Fact]
        public void Horcrux_UnlockedThenALatticeNodeUnlockedPoweredUpAndWashed()
        {
            // Two stones: one for the power-up and one for the wash, leaving none.
            InWorld((server, role) => role.equip_pack.Add(new GSItem { slot = 0, tid = 5001, count = 2 }), (loop, server, role) =>
            {
                DlgEquipMain main = OpenEquipMain(loop);
                Play.Click(loop, main.GetTabCell(DlgEquipMain.ChildPanelEnum.horcrux));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHorcrux>));
                Play.Click(loop, Dlg<DlgHorcrux>()._lockChild.UnlockBtn);
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("DlgHorcrux/_stageLabel  label=\"1\"")));
                // The unlocked horcrux 4001 is listed on the server role.
                Assert.Contains(4001u, role.horcruxes);

                // Node 1 can be unlocked: the horcrux's cell and the main screen's button show the red point.
                Assert.True(Play.Shows(loop, Dlg<DlgHorcruxMain>()._gridViewTab.GetCell(DlgHorcruxMain.LATTICE_TAB).GetComponentInChildren<UILabel>(), "Lattice"));
                Play.Click(loop, Dlg<DlgHorcruxMain>()._gridViewTab.GetCell(DlgHorcruxMain.LATTICE_TAB));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHorcruxLattice>));
                DlgHorcruxLattice lattice = Dlg<DlgHorcruxLattice>();
                // Looks for the red-point child by its path followed by a newline, so only a line
                // ending in RedPointRed counts.
                Func<string, bool> lit = button => loop.Execute("dump").Contains(button + "/RedPointRed\n");
                Assert.True(Play.RunUntil(loop, () => lit("_uiGridBase/Horcrux") && lit("DlgMain/_openMainButtons")));
                // Nodes[0] is dump path Node0 and var index 1 in lattice.4001.1.
                Play.Click(loop, lattice.Nodes[0].response_button);
                Play.Click(loop, lattice.UnlockBtn);
                // The node unlock writes the node's var.
                Assert.True(Play.RunUntil(loop, () => role.vars.ContainsKey("lattice.4001.1")));
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains(UEGlobal.GetString("HORCRUX_LATTICE_NODE_UNLOCK_SUCCESS"))));

                // The first power-up costs one stone and always succeeds.
                Assert.True(Play.RunUntil(loop, () => lattice.PowerUpBtn.gameObject.activeInHierarchy));
                Play.Click(loop, lattice.PowerUpBtn);
                // The var goes from its unlock value to 2 after the first power-up, which the
                // label shows as +1.
                Assert.True(Play.RunUntil(loop, () => role.vars["lattice.4001.1"] == 2));
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("Node0/power_up_level_label  label=\"+1\"")));

                // The next power-up wants two stones and node 2 stage 2: the red point goes out.
                Assert.True(Play.RunUntil(loop, () => !lit("_uiGridBase/Horcrux") && !lit("DlgMain/_openMainButtons")));

                // The wash colours node 1's four grey edges; the window counts them by colour.
                Assert.Equal(4, Regex.Matches(loop.Execute("dump"), "Node0/edge_\\d_inactive\n").Count);
                Play.Click(loop, lattice.WashEdgeBtn);
                // Sums the single-digit link_num of every Link view, that is, the count of
                // coloured edges over all colours.
                Func<int> links = () =>
                {
                    int n = 0;
                    foreach (Match m in Regex.Matches(loop.Execute("dump"), "LinkAttrView/Link\\d/link_num  label=\"(\\d)\""))
                        n += int.Parse(m.Groups[1].Value);
                    return n;
                };
                // 4 means all four edges got a colour.
                Assert.True(Play.RunUntil(loop, () => links() == 4));
                string dump = loop.Execute("dump");
                Assert.Equal(4, Regex.Matches(dump, "Node0/edge_\\d_sprite\n").Count);
                Assert.DoesNotContain("_inactive\n", dump);
                // The wash material reads 0/1 after its one stone is spent.
                Assert.Contains("WashEdgeItemNum  label=\"0/1\"", dump);
                // Both stones are gone: one on the power-up and one on the wash.
                Assert.Empty(role.equip_pack);
            });
        }

        [Fact]
        public void Cultivate_UnlockedQuickBoughtAndUpgradedToItsTop()
        {
            // Only money is seeded. The stage's stone is bought in the test.
            InWorld((server, role) => role.money = 1000, (loop, server, role) =>
            {
                DlgEquipMain main = OpenEquipMain(loop);
                Play.Click(loop, main.GetTabCell(DlgEquipMain.ChildPanelEnum.wing));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgWingMain>));
                Play.Click(loop, Dlg<DlgWingMain>()._secondLevelView.GetCell((int)DlgWingMain.WingTab.WingCommonCultivate));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgCommonCultivate>));
                DlgCommonCultivateLockChild locked = Dlg<DlgCommonCultivateLockChild>();
                Play.Click(loop, locked.UnlockBtn);
                // The unlock writes the growth var for 3301.
                Assert.True(Play.RunUntil(loop, () => role.vars.ContainsKey("growth.1.3301")));

                // The stage's stone is missing: it is bought for its price, then the upgrade takes it.
                DlgCommonCultivateUpgradeChild upgrade = Dlg<DlgCommonCultivateUpgradeChild>();
                // The buy button shows because the stage's stone is missing.
                Assert.True(Play.RunUntil(loop, () => upgrade.BuyBtn.gameObject.activeInHierarchy));
                Play.Click(loop, upgrade.BuyBtn);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgGeneralItemBuy>));
                Play.Click(loop, Dlg<DlgGeneralItemBuy>()._buyButton);
                Assert.True(Play.RunUntil(loop, () => !Play.IsShown<DlgGeneralItemBuy>()));
                // The stone's price: 1000 - 10 = 990.
                Assert.Equal(990, role.money);

                Play.Click(loop, upgrade.UpgradeBtn);
                // The var rises from 1 to 2.
                Assert.True(Play.RunUntil(loop, () => role.vars["growth.1.3301"] == 2));
                // The upgrade costs 100 gold: 990 - 100 = 890.
                Assert.Equal(890, role.money);
                // Both the node's active state and its dump line are checked.
                Assert.True(Play.RunUntil(loop, () => upgrade.MaxStageNode.activeInHierarchy && loop.Execute("dump").Contains("UpgradeNode/MaxStageNode")));
            });
        }

        [Fact]
        public void LatticeAndCultivation_StayUnlockedAfterANewLogin()
        {
            InWorld((server, role) =>
            {
                // Horcrux 4001 is owned and node 1 has var 2, which the live test shows as +1.
                role.horcruxes.Add(4001);
                role.vars["lattice.4001.1"] = 2;
                // Node 1 washed before: two red edges, a yellow and a green one.
                role.vars["lattice.4001.1.edge0"] = (int)UEHostHorcruxLattice.EdgeColor.Red;
                role.vars["lattice.4001.1.edge1"] = (int)UEHostHorcruxLattice.EdgeColor.Yellow;
                role.vars["lattice.4001.1.edge2"] = (int)UEHostHorcruxLattice.EdgeColor.Red;
                role.vars["lattice.4001.1.edge3"] = (int)UEHostHorcruxLattice.EdgeColor.Green;
                // Growth 3301 is seeded at its unlocked value.
                role.vars["growth.1.3301"] = 1;
            }, (loop, server, role) =>
            {
                DlgEquipMain main = OpenEquipMain(loop);
                Play.Click(loop, main.GetTabCell(DlgEquipMain.ChildPanelEnum.horcrux));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHorcrux>));
                Play.Click(loop, Dlg<DlgHorcruxMain>()._gridViewTab.GetCell(DlgHorcruxMain.LATTICE_TAB));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHorcruxLattice>));
                // The node reads +1 from the seeded var alone.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("Node0/power_up_level_label  label=\"+1\"")));
                string dump = loop.Execute("dump");
                // Link views count edges per colour: the two reds show on Link1, the yellow on
                // Link2 and the green on Link4.
                Assert.Contains("LinkAttrView/Link1/link_num  label=\"2\"", dump);
                Assert.Contains("LinkAttrView/Link2/link_num  label=\"1\"", dump);
                Assert.Contains("LinkAttrView/Link4/link_num  label=\"1\"", dump);
                // edge_3 is the fourth edge, seeded Green.
                Assert.Equal(UnityEngine.Color.green, Dlg<DlgHorcruxLattice>().Nodes[0].edge_3_sprite.color);

                Play.Click(loop, main.GetTabCell(DlgEquipMain.ChildPanelEnum.wing));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgWingMain>));
                Play.Click(loop, Dlg<DlgWingMain>()._secondLevelView.GetCell((int)DlgWingMain.WingTab.WingCommonCultivate));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgCommonCultivate>));
                Assert.True(Play.RunUntil(loop, () => Dlg<DlgCommonCultivateUpgradeChild>().UpgradeBtn.gameObject.activeInHierarchy));
                // The lock child's unlock button stays hidden, so cultivation reads as unlocked.
                Assert.False(Dlg<DlgCommonCultivateLockChild>().UnlockBtn.gameObject.activeInHierarchy);
            });
        }

        [Fact]
        public void AwakeStar_RisesForItsStarItem()
        {
            InWorld((server, role) =>
            {
                // Awake 9401 at star 0, with the one stone its first star needs.
                role.awakes[9401] = 0;
                role.equip_pack.Add(new GSItem { slot = 0, tid = 5001, count = 1 });
            }, (loop, server, role) =>
            {
                Play.Click(loop, Play.OpenMainMenu(loop)._minionButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMinionMain>));
                // The collection page is shown first when the servant window opens.
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgServantCollection>));
                Play.Click(loop, Dlg<DlgMinionMain>()._gridViewTab.GetCell(DlgMinionMain.SHAPE_TAB));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgServantShape>));
                // Opening the shape page hides the collection page.
                Assert.False(Play.IsShown<DlgServantCollection>());
                DlgAwakeInfo info = Dlg<DlgAwakeInfo>();
                Assert.True(Play.RunUntil(loop, () => info._awakeView.GetCellCount() == 1));
                Play.Click(loop, info._awakeView.GetCell(0));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgAwakeStar>));
                // Item count 1/1 shows the held stone against the one needed.
                Assert.Contains("GridView/Item/_cellComponents/Count  label=\"1/1\"", loop.Execute("dump"));
                Play.Click(loop, Dlg<DlgAwakeStar>().StarUpBtn);
                Assert.True(Play.RunUntil(loop, () => role.awakes[9401] == 1));
                Assert.Empty(role.equip_pack);
                // After the star rises the page shows a 10% ratio.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("CurrentRatio  label=\"10%\"")));

                // The next star's item is gone: the stand-in refuses it for want of the items.
                Play.Click(loop, Dlg<DlgAwakeStar>().StarUpBtn);
                Assert.True(Notified(loop, "You lack the items this needs."));
                // The refused star leaves 9401 at 1.
                Assert.Equal(1, role.awakes[9401]);

                // The servant window's back button closes its page with it.
                Play.Click(loop, Dlg<DlgMinionMain>().transform.Find(DlgPanel.BACK_BUTTON_NAME));
                Assert.True(Play.RunUntil(loop, () => !Play.IsShown<DlgMinionMain>()));
                // The shape page closes with the window.
                Assert.False(Play.IsShown<DlgServantShape>());
            });
        }

        [Fact]
        public void Observe_TwoRecruitsEquipmentPropsAndFightValuesFromTheReferralWindow()
        {
            InWorld((server, role) =>
            {
                // Both recruits are new roles on the "test" account, and each is added to the
                // host's followers.
                GSRole recruit = server.Store.NewRole(server.Store.FindAccount("test"), 0, 0, 0);
                recruit.name = "Alpha";
                recruit.level = 3;
                // Alpha is level 3 wearing sword 1001 at +2.
                recruit.equipment.Add(new GSItem { slot = 0, tid = 1001, count = 1, reinforce = 2 });
                role.followers.Add(recruit.id);
                // A read message from Alpha, which the chat window shows later.
                role.messages.Add(new GSMessage { sender = recruit.id, text = "well met", time = 1, read = true });
                GSRole second = server.Store.NewRole(server.Store.FindAccount("test"), 0, 0, 0);
                second.name = "Beta";
                // Beta is level 7 with nothing worn.
                second.level = 7;
                role.followers.Add(second.id);
            }, (loop, server, role) =>
            {
                Play.Click(loop, Play.OpenMainMenu(loop)._generalizeButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgGeneralizeMain>));
                Assert.True(Play.Shows(loop, Dlg<DlgGeneralizeMain>().TabView.GetCell(1).GetComponentInChildren<UILabel>(), "My referrer"));
                // The recruits page lists the recruits as the window opens.
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgGeneralize>));
                // 2/2 counts both seeded followers.
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, Dlg<DlgGeneralize>()._countLabel, "2/2")));
                DlgGeneralizeCell recruit = Dlg<DlgGeneralize>()._followerView.GetCell(0).GetComponent<DlgGeneralizeCell>();
                Play.Click(loop, recruit.ObserveBtn);

                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgObserveMain>));
                string dump = loop.Execute("dump");
                Assert.Contains("DlgObserveMain/_nameLabel  label=\"Alpha\"", dump);
                Assert.Contains("DlgObserveMain/EquipView/Slot0/_iconSprite", dump);
                // The observe manager's first item is the sword, and it carries Alpha's +2.
                Assert.Equal(2, ((UEIvtrEquip)UEObserveMan.Get()._ivtrItems[0]).EquipProp.reinforceLv);
                Assert.Contains("DlgObserveMain/_levelLabel  label=\"3\"", dump);
                // Alpha shows fight value 30.
                Assert.Contains("DlgObserveMain/_fightValueLabel  label=\"30\"", dump);

                // The next look shows the second recruit's own level and fight value.
                Play.Click(loop, Dlg<DlgObserveMain>().transform.Find(DlgPanel.BACK_BUTTON_NAME));
                Assert.True(Play.RunUntil(loop, () => !Play.IsShown<DlgObserveMain>()));
                Play.Click(loop, Dlg<DlgGeneralize>()._followerView.GetCell(1).GetComponent<DlgGeneralizeCell>().ObserveBtn);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgObserveMain>));
                dump = loop.Execute("dump");
                Assert.Contains("DlgObserveMain/_nameLabel  label=\"Beta\"", dump);
                Assert.Contains("DlgObserveMain/_levelLabel  label=\"7\"", dump);
                // With nothing worn, Beta's fight value is 0 and his Slot0 has no icon.
                Assert.Contains("DlgObserveMain/_fightValueLabel  label=\"0\"", dump);
                Assert.DoesNotContain("DlgObserveMain/EquipView/Slot0/_iconSprite", dump);

                // His props beside the host's: a level 7 warrior's HP.
                Play.Click(loop, Dlg<DlgObserveMain>()._propButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgPlayerProp>));
                // The cell shows 440 HP for the level 7 role.
                Assert.Contains("DlgPlayerProp/_gridView/Cell0/Value1  label=\"440\"", loop.Execute("dump"));

                // The first recruit's chat button makes him a friend and opens his talk.
                Play.Click(loop, Dlg<DlgGeneralize>()._followerView.GetCell(0).GetComponent<DlgGeneralizeCell>().ChatBtn);
                // The chat window shows the seeded message with Alpha's name.
                Assert.True(Play.RunUntil(loop, () => Play.IsShown<DlgChatFriend>() && loop.Execute("dump").Contains("label=\"Alpha: well met\"")));
            });
        }
    }
}
