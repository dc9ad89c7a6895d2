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
        public void LatticeNodesUnlockAndPowerUp()
        {
            InWorld((loop, host) =>
            {
                HorcruxAtStage1();
                UEHostHorcruxLattice man = UEGlobal.GetHostHorcruxLatticeMan();
                UEHostHorcruxLattice.Lattice lattice = man.GetLatticeByHorcruxID(4001);
                Assert.Equal(2, lattice._nodeList.Count);

                // Edge e of node N at (N - 1) * 4 + e + 1, as the dialog finds the edges it locks.
                foreach (UEHostHorcruxLattice.LatticeNode node in lattice._nodeList)
                {
                    for (int e = 0; e < UEHostHorcruxLattice.EDGE_NUM; e++)
                        Assert.Same(node.edge[e], man.GetNodeEdgeByID(lattice, (node.id - 1) * 4 + e + 1));
                }

                // Node 1 opens at stage 1, node 2 at stage 2. The checks of another horcrux (as the
                // lattice cells make them) leave the answers to the open lattice.
                Assert.True(man.CanUnlockNode(4001, 0));
                Assert.False(man.CanUnlockNode(4001, 1));
                Assert.False(man.CanUnlockNode(4002, 0));
                Assert.False(man.CanUpgradeNode(4002, 0));
                Assert.Equal(4001, man.CurHorcruxId);

                LatticeNodeUnlocked(1);
                Assert.True(man.IsLatticeNodeUnlocked(man.GetLatticeNodeByID(lattice, 1)));
                Assert.Equal(UEHostHorcruxLattice.LatticeNodeState.Inactive, man.GetLatticeNodeByID(lattice, 2).state);
                Assert.Equal(2, man.GetFirstActiveLatticeNodeID(lattice));
                Assert.False(man.CanUnlockNode(4001, 0));

                // The first power-up takes one of item 5001.
                Assert.False(man.CanUpgradeNode(4001, 0));
                UEGSS2CPickupItem pick = GSWorld.Make<UEGSS2CPickupItem>();
                pick.tid = 5001;
                pick.amount = 1;
                pick.slot_amount = 1;
                pick.where = (int)IVTR_TYPE.IVTR_NORMAL_PACK;
                Deliver(pick);
                Assert.True(man.CanUpgradeNode(4001, 0));
            });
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

                // Node 1 unlocked: node 2 waits for stage 2, node 1's power-up for items.
                UEGlobal.GetHostHorcruxLatticeMan().GetLatticeByHorcruxID(4001);
                LatticeNodeUnlocked(1);
                Assert.True(Play.RunUntil(loop, () => !lit(), 3000));
            });
        }
    }
}
