using System;
using LANRAREL.Common;
using Player;
using Xunit;

namespace Game.Tests
{
    // The world and the host through the client's own code: the role enters the world on the
    // game-server stand-in, and the server's commands go through the game's command handlers the
    // way ProtocolHandler delivers them (marshalled, read back by id, handled).
    [Collection("Network")]
    public class WorldTests
    {
        // In the world once the host's pack is there.
        private static void InWorld(Action<PlayerLoop, UEHostPlayer> body)
        {
            Play.InWorld((loop, server, role) =>
            {
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK) != null
                    && UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetSize() > 0, 3000));
                body(loop, UEGlobal.GetHostPlayer());
            });
        }

        // As ProtocolHandler does with a server command: its bytes read back into the command
        // its id names, then handled.
        private static int Deliver(UEGSCmd cmd)
        {
            OctetsStreamLE os = cmd.Marshal();
            os.position(0);
            UEGSCmd read = UEGSCmd.CreateS2CCmd(cmd.idCmd);
            read.UnMarshal(os);
            return new UEGSCmdHandler().ProcessCmd(read);
        }

        [Fact]
        public void InvaderStateIsNotReadAsPathMove()
        {
            InWorld((loop, host) =>
            {
                UEGSS2CPlayerInvaderState state = GSWorld.Make<UEGSS2CPlayerInvaderState>();
                state.who = host.CID;
                state.bState = true;
                Deliver(state);
                Assert.True(host.isInvader());
                Assert.False(host.IsPathMoving());
            });
        }

        // The skin data sent again, as after a reconnect, keeps a timed skin once with its new
        // time left.
        [Fact]
        public void SkinDataSentAgainKeepsATimedSkinOnce()
        {
            InWorld((loop, host) =>
            {
                UEGSS2CPlayerSkinData data = GSWorld.Make<UEGSS2CPlayerSkinData>();
                UEGSS2CPlayerSkinData.SkinInfo robe = new UEGSS2CPlayerSkinData.SkinInfo();
                robe.unlock_skin_id = 6003;
                robe.end_time = UEGlobal.GetGame().GetServGMTTime() + 3600;
                data.count = 1;
                data.skinInfo = new UEGSS2CPlayerSkinData.SkinInfo[] { robe };
                Deliver(data);
                robe.end_time += 3600;
                Deliver(data);
                UEHostUserSkin skins = UEGlobal.GetUserSkin();
                Assert.Single(skins.UnlockedSkinId, id => id == 6003);
                Assert.True(skins.UnlockedFashon[6003] > 3600);
            });
        }
    }
}
