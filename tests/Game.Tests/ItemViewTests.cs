/*
 * Opens the equipment reinforce dialog from the main menu's equip button after the role's equip
 * pack gets one item. It checks that the centre panel hides, the no-equipment tip is in the dump,
 * and the reinforce button is not active.
 */
using Player;
using Xunit;

namespace Game.Tests
{
    // What the item dialogs show, from the main screen.
    [Collection("Network")]
    public class ItemViewTests
    {
        [Fact]
        public void Reinforce_WithNothingWornShowsTheTipAndNoButtonToPress()
        {
            Play.InWorld((server, role) => role.equip_pack.Add(new GSItem { slot = 3, tid = 5001, count = 1 }), (loop, server, role) =>
            {
                // The setup item, template 5001 in equip-pack slot 3, must reach the client before
                // the dialog opens, or the dialog would be built without it.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK).GetItemTotalNum(5001) == 1, 3000));
                DlgEquipReinforce reinforce = OpenReinforce(loop);
                Assert.True(Play.RunUntil(loop, () => !reinforce._centerInfo.activeSelf));
                Assert.Contains("DlgEquipReinforce/_noEquipTip", loop.Execute("dump"));
                // Play.Click would fail on a non-empty answer, so the raw Execute text is checked
                // to start with the player's refusal for an inactive object.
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
