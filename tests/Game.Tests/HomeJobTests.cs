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
                role.furniture.Add(new GSFurniture { index = 1, tid = 9802, statu = 1, cellX = 4, cellZ = 4 });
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
    }
}
