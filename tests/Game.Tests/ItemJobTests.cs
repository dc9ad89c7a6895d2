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
                Play.Click(loop, bag.ArrangeBtn);

                Assert.True(Play.RunUntil(loop, () => role.pack.Count == 2 && role.pack.Find(i => i.tid == 5002).slot == 1));
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_uiGridBase/Slot/_countLabel  label=\"9\"")));
                Assert.Equal(0, role.pack.Find(i => i.tid == 5001).slot);
            });
        }
    }
}
