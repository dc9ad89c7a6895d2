using Player;
using Xunit;

namespace Game.Tests
{
    // What the item dialogs' views show.
    [Collection("Network")]
    public class ItemViewTests
    {
        [Fact]
        public void EquipHover_FromTheBagShowsThePropsRows()
        {
            Play.WithStandIn((server, role) =>
            {
                role.prof = 0;
                role.equip_pack.Add(new GSItem { slot = 0, tid = 1001, count = 1 });
                PlayerLoop loop = Play.EnterWorld(server);
                try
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
                    Assert.Contains("_uiGridBase/Prop3/_cellComponents/Label  label=\"[00ff00]Health+30\"", dump);
                    Assert.Contains("_uiGridBase/Prop/_cellComponents/Label  label=\"[00ff00]Attack+15\"", dump);
                }
                finally
                {
                    loop.Execute("quit");
                }
            });
        }
    }
}
