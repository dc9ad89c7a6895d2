using System;
using Player;
using Xunit;

namespace Game.Tests
{
    // The item jobs from the main screen: the bag, the equipment and its growth systems.
    [Collection("Network")]
    public class ItemJobTests
    {
        // Gives the role its things before the login, then enters the world as Play.InWorld does.
        private static void InWorld(Action<GSRole> give, Action<PlayerLoop, GSServer, GSRole> body)
        {
            Play.WithStandIn((server, role) =>
            {
                give(role);
                PlayerLoop loop = Play.EnterWorld(server);
                try
                {
                    // The role's packs, money and cool times come just after the main screen.
                    Assert.True(Play.RunUntil(loop, () => UEGlobal.GetCoolTimeMan() != null && UEGlobal.GetCoolTimeMan().GetCoolTime(10) != null, 3000));
                    body(loop, server, role);
                }
                finally
                {
                    loop.Execute("quit");
                }
            });
        }

        private static T Dlg<T>() where T : DlgPanel
        {
            return UIManager.Instance.GetDialog<T>();
        }

        [Fact]
        public void Bag_ArrangeMergesTheStacksAndSortsThem()
        {
            InWorld(role =>
            {
                role.pack.Add(new GSItem { slot = 2, tid = 5002, count = 2 });
                role.pack.Add(new GSItem { slot = 4, tid = 5001, count = 5 });
                role.pack.Add(new GSItem { slot = 7, tid = 5001, count = 4 });
            }, (loop, server, role) =>
            {
                Play.Click(loop, Dlg<DlgMain>().BagBtn);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgInventory>));
                DlgInventory bag = Dlg<DlgInventory>();
                Play.Click(loop, bag._tabView.transform.Find("ItemTab"));
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("Slot7/_countLabel  label=\"4\"")));
                Play.Click(loop, bag.ArrangeBtn);

                Assert.True(Play.RunUntil(loop, () => role.pack.Count == 2 && role.pack.Find(i => i.tid == 5002).slot == 1));
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_uiGridBase/Slot/_countLabel  label=\"9\"")));
                Assert.Equal(0, role.pack.Find(i => i.tid == 5001).slot);
            });
        }

        [Fact]
        public void Equip_WornFromTheBagAndTakenOffFromTheEquipmentBeside()
        {
            // The sword is for the first profession.
            InWorld(role =>
            {
                role.prof = 0;
                role.equip_pack.Add(new GSItem { slot = 0, tid = 1001, count = 1 });
            }, (loop, server, role) =>
            {
                Play.Click(loop, Dlg<DlgMain>().BagBtn);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquip>));
                DlgInventory bag = Dlg<DlgInventory>();
                Play.Click(loop, bag._tabView.transform.Find("EquipTab"));
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_uiGridBase/Slot/_iconSprite")));
                Play.Click(loop, bag._itemView.GetCell(0));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquipHover>));
                Assert.Contains("DlgEquipHoverMsg/_name  label=\"Iron Sword\"", loop.Execute("dump"));
                Play.Click(loop, Dlg<DlgEquipHover>().GetDialog<DlgEquipHoverOperation>()._putOnBtn);

                Assert.True(Play.RunUntil(loop, () => role.equipment.Count == 1 && role.equip_pack.Count == 0));
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("DlgEquip/EquipView/Slot0/_iconSprite")));

                DlgEquip worn = Dlg<DlgEquip>();
                Play.Click(loop, worn.EquipView.GetCell(0));
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquipHover>));
                Play.Click(loop, worn.TakeOffBtn);
                Assert.True(Play.RunUntil(loop, () => role.equipment.Count == 0 && role.equip_pack.Count == 1));
                Assert.True(Play.RunUntil(loop, () => !loop.Execute("dump").Contains("DlgEquip/EquipView/Slot0/_iconSprite")));
            });
        }
    }
}
