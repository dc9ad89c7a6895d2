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
            Play.WithStandIn((server, role) =>
            {
                role.house_tid = 9801;
                role.furniture.Add(new GSFurniture { index = 1, tid = 9802, statu = 1, cellX = 10, cellZ = 10 });
                role.x = 20;
                role.z = 20;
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

        private static void GoIn(PlayerLoop loop, GSRole role)
        {
            Assert.True(Play.RunUntil(loop, Play.IsShown<DlgHomeObjectMsgShare>, 600));
            Assert.Contains("My home", loop.Execute("dump"));
            Play.Click(loop, UIManager.Instance.GetDialog<DlgHomeObjectMsgShare>()._houseView.GetCellList()[0]);
            Assert.True(Play.RunUntil(loop, () => UEGlobal.GetCurWorld() != null && UEGlobal.GetCurWorld().InstanceID == GSWorld.HOUSE_WORLD
                && UEGlobal.GetHomelandMan().CurrentHouseOwnerId == role.id, 3000));
        }

        [Fact]
        public void Home_EnteredFromTheDoor()
        {
            AtTheDoor((loop, server, role) =>
            {
                GoIn(loop, role);
                Assert.True(UEGlobal.GetHomelandMan().IsInHomeInstance());
                Assert.Single(UEGlobal.GetHomelandMan().Furnitures);
            });
        }
    
        [Fact]
        public void Furniture_TappedAndUsed()
        {
            AtTheDoor((loop, server, role) =>
            {
                GoIn(loop, role);
                UEHomeFurnitureObjBase chair = null;
                Assert.True(Play.RunUntil(loop, () => (chair = UEGlobal.GetFurnitureMan().GetFurnitureObj(1)) != null && chair.GetActiveEntity() != null));
                UnityEngine.Vector3 at = BelraVex.BelraVexRoot.UECamera.Camera.WorldToScreenPoint(chair.GetPos() + UnityEngine.Vector3.up);
                loop.Execute("tap " + at.x + " " + at.y);

                // The host walks to the chair and sits on it, as the stand-in answers.
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                Assert.True(Play.RunUntil(loop, () => host.FSM.GetCurStateAs_FunritureInteraction() != null
                    && host.furnitureInteract.furnitureId == 1, 1200));
                Assert.Equal(role.id, ((UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT)chair.InteractOperate.GetFurnitureHang(0)).isUsingPlayerId);
            });
        }
    }
}
