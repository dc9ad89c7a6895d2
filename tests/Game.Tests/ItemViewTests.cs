using Player;
using Xunit;

namespace Game.Tests
{
    // What the item dialogs show, from the main screen.
    [Collection("Network")]
    public class ItemViewTests
    {
        [Fact]
        public void EquipHover_FromTheBagShowsThePropsRows()
        {
            Play.InWorld((server, role) =>
            {
                role.prof = 0;
                role.equip_pack.Add(new GSItem { slot = 0, tid = 1001, count = 1 });
            }, (loop, server, role) =>
            {
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().BagBtn);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgInventory>));
                DlgInventory bag = UIManager.Instance.GetDialog<DlgInventory>();
                Play.Click(loop, bag._tabView.transform.Find("EquipTab"));
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_uiGridBase/Slot/_iconSprite")));
                Play.Click(loop, bag._itemView.GetCell(0));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquipHover>));

                // Each base prop on its row, and each prop the sword adds over the empty slot.
                string dump = loop.Execute("dump");
                Assert.Contains("_baseProps/_baseProps2  label=\"Health 30\"", dump);
                Assert.Contains("_uiGridBase/Prop/_cellComponents/Label  label=\"[00ff00]Attack+15\"", dump);
                Assert.Contains("_uiGridBase/Prop3/_cellComponents/Label  label=\"[00ff00]Health+30\"", dump);
            });
        }

        [Fact]
        public void Reinforce_ReplyAfterTheWindowIsReopenedShowsOnTheReopenedPanel()
        {
            // Only a ring is worn: the weapon's slot, the first, is empty.
            Play.InWorld((server, role) =>
            {
                role.money = 1000;
                role.level = 5;
                role.equipment.Add(new GSItem { slot = 1, tid = 1002, count = 1 });
                role.equip_pack.Add(new GSItem { slot = 3, tid = 5001, count = 1 });
            }, (loop, server, role) =>
            {
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostEquipment() != null && UEGlobal.GetHostEquipment().GetItem(1, false) != null, 3000));
                DlgEquipReinforce reinforce = OpenReinforce(loop);
                Play.Click(loop, reinforce._equipGridView.GetCell(1));

                // The server answers late: the window closes and opens again before the answer comes.
                lock (server.Store.SyncRoot)
                {
                    Play.Click(loop, reinforce._reinforceBtn);
                    Play.Click(loop, UIManager.Instance.GetDialog<DlgEquipMain>().transform.Find("BackButton"));
                    OpenReinforce(loop);
                }
                Assert.True(Play.RunUntil(loop, () => role.equipment[0].reinforce == 1));
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_haveNumLabel  label=\"0\"")));
            });
        }

        [Fact]
        public void Reinforce_WithNothingWornShowsTheTipAndNoButtonToPress()
        {
            Play.InWorld((server, role) => role.equip_pack.Add(new GSItem { slot = 3, tid = 5001, count = 1 }), (loop, server, role) =>
            {
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK).GetItemTotalNum(5001) == 1, 3000));
                DlgEquipReinforce reinforce = OpenReinforce(loop);
                Assert.True(Play.RunUntil(loop, () => !reinforce._centerInfo.activeSelf));
                Assert.Contains("DlgEquipReinforce/_noEquipTip", loop.Execute("dump"));
                Assert.StartsWith("click: no active object", loop.Execute("click " + Play.PathOf(reinforce._reinforceBtn)));
            });
        }

        private static DlgEquipReinforce OpenReinforce(PlayerLoop loop)
        {
            Play.Click(loop, Play.OpenMainMenu(loop)._equipButton);
            return UIManager.Instance.GetDialog<DlgEquipReinforce>();
        }
    }
}
