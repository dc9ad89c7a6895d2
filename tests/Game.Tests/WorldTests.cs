using System;
using LANRAREL.Common;
using Player;
using UnityEngine;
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

        // Horcrux 4001 at stage 1, as the server sends the host's horcruxes.
        private static void HorcruxAtStage1()
        {
            UEGSS2CHorcruxInfo info = GSWorld.Make<UEGSS2CHorcruxInfo>();
            info.attrs = new[] { new UEGSS2CHorcruxInfo.Attr { HorcruxID = 4001, HorcruxLevel = 1 } };
            Deliver(info);
        }

        private static void LatticeNodeUnlocked(int nodeId)
        {
            UEGSS2CHorcruxLattice_Re re = GSWorld.Make<UEGSS2CHorcruxLattice_Re>();
            re.node_id = nodeId;
            re.op_type = 1;
            Deliver(re);
        }

        [Fact]
        public void LatticeRedPointLightsMainButtonWhileANodeCanUnlock()
        {
            InWorld((loop, host) =>
            {
                Transform button = UEGlobal.GetUIMan().GetDialog<DlgMain>()._openMainButtons.transform;
                Func<bool> lit = () =>
                {
                    Transform point = button.Find(DlgButton.RED_POINT_NAME + DlgButton.RedPointType.Red);
                    return point != null && point.gameObject.activeSelf;
                };

                HorcruxAtStage1();
                Assert.True(Play.RunUntil(loop, lit, 3000));

                // Node 1 unlocked: node 2 waits for stage 2, node 1's power-up for items. The node's
                // answer is for the horcrux that the lattice window chose, as it chooses one here.
                Assert.NotNull(UEGlobal.GetHostHorcruxLatticeMan().GetLatticeByHorcruxID(4001));
                LatticeNodeUnlocked(1);
                Assert.True(Play.RunUntil(loop, () => !lit(), 3000));
            });
        }
    }
}
