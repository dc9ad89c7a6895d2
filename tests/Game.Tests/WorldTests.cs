using System;
using System.IO;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The world and the host through the client's own code: the role enters the world on the
    // game-server stand-in, and the server's commands go through the game's command handlers the
    // way ProtocolHandler delivers them (marshalled, read back by id, handled).
    [Collection("Network")]
    public class WorldTests : IDisposable
    {
        private readonly string mState;
        private readonly GSServer mServer;
        private readonly PlayerLoop mLoop;

        public WorldTests()
        {
            mState = Play.CopyOfAccounts();
            mServer = new GSServer(mState);
            mLoop = Play.BehindTheLock(mServer);
        }

        public void Dispose()
        {
            mLoop.Execute("quit");
            mServer.Stop();
            File.Delete(mState);
        }

        private bool RunUntil(Func<bool> done, int maxFrames = 900)
        {
            return Play.RunUntil(mLoop, done, maxFrames);
        }

        // Logs in as test/test, creates a role and waits for the host and its pack.
        private UEHostPlayer EnterWorld()
        {
            UESession session = UEGlobal.GetSession();
            session.AccountName = "test";
            session.Password = "test";
            UEMainFrame.Get().Game.GameSession.Open();
            Assert.True(RunUntil(() => UEGlobal.GetUIMan().GetDialog<DlgCreateRole>() != null));

            CreateRoleInfo info = new CreateRoleInfo();
            info.gender = 0;
            info.prof = 1;
            UEC2SDlv.CreateRole(info);

            Assert.True(RunUntil(() => UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostPlayer().CID != 0
                && UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK) != null
                && UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetSize() > 0, 3000));
            return UEGlobal.GetHostPlayer();
        }

        private GSRole Role()
        {
            return mServer.Store.FindAccount("test").roles[0];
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
        public void HostAndNpcAreFoundById()
        {
            UEHostPlayer host = EnterWorld();
            Assert.Equal(Role().id, host.CID);
            Assert.Same(host, UEGlobal.GetPlayer(host.CID));
            Assert.Same(host, UEGlobal.GetObject(host.CID));

            long nid = (1L << 56) | 7;
            UEGSS2CNPCEnterWorld enter = GSWorld.Make<UEGSS2CNPCEnterWorld>();
            enter.npcInfo = new InfoNPC();
            enter.npcInfo.nid = nid;
            enter.npcInfo.tid = 8001;
            enter.npcInfo.pos = host.GetPos() + new Vector3(2, 0, 0);
            enter.npcInfo.name = "wolf";
            enter.npcInfo.strong_factor = 1.0f;
            Deliver(enter);

            UENPC npc = UEGlobal.GetNPC(nid);
            Assert.NotNull(npc);
            Assert.Equal(8001u, npc.TID);
            Assert.Equal("wolf", npc.Name);
            Assert.Same(npc, UEGlobal.GetObject(nid));
            Assert.Null(UEGlobal.GetObject(nid + 1));
        }

        [Fact]
        public void SelectedNpcShowsInTheTargetFrame()
        {
            UEHostPlayer host = EnterWorld();
            long nid = (1L << 56) | 8;
            UEGSS2CNPCEnterWorld enter = GSWorld.Make<UEGSS2CNPCEnterWorld>();
            enter.npcInfo = new InfoNPC();
            enter.npcInfo.nid = nid;
            enter.npcInfo.tid = 8001;
            enter.npcInfo.pos = host.GetPos() + new Vector3(2, 0, 0);
            enter.npcInfo.name = "wolf";
            enter.npcInfo.strong_factor = 1.0f;
            Deliver(enter);

            DlgTargetMain frames = UEGlobal.GetUIMan().GetDialog<DlgTargetMain>();
            Assert.True(host.UCSelectTarget(nid));
            Assert.True(RunUntil(() => frames._normalTarget.IsShow() && frames._normalTarget._nameLabel.text == UEGlobal.GetNPC(nid).GetShowName()));
            Assert.False(frames._bossTarget.IsShow());

            host.UNSelectTarget();
            Assert.True(RunUntil(() => !frames._normalTarget.IsShow()));
        }

        [Fact]
        public void PackTakesItemsAndMergesAndSorts()
        {
            EnterWorld();
            UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);

            // A pickup goes to the first empty slot, a second one onto the same stack.
            UEGSS2CPickupItem pick = GSWorld.Make<UEGSS2CPickupItem>();
            pick.tid = 5001;
            pick.amount = 5;
            pick.index = 0;
            pick.slot_amount = 5;
            pick.where = (int)IVTR_TYPE.IVTR_NORMAL_PACK;
            Deliver(pick);
            pick.amount = 3;
            pick.slot_amount = 8;
            Deliver(pick);
            Assert.Equal(5001u, pack.GetItem(0).Tid);
            Assert.Equal(8, pack.GetItem(0).Count);

            // The server's pack, split over slots, comes back with the host's data.
            GSRole role = Role();
            role.pack.Clear();
            role.pack.Add(new GSItem { slot = 2, tid = 5002, count = 2 });
            role.pack.Add(new GSItem { slot = 4, tid = 5001, count = 5 });
            role.pack.Add(new GSItem { slot = 7, tid = 5001, count = 4 });
            UEC2SCmd.CmdGetAllData(true, true, true);
            Assert.True(RunUntil(() => pack.GetItem(7) != null && pack.GetItem(0) == null));
            Assert.Equal(5002u, pack.GetItem(2).Tid);

            // The merge asks for slot 7 onto slot 4; on the answer the pack sorts, which asks for
            // 4 to 0 and 2 to 1.
            Assert.True(UEGlobal.GetHostPackSet().MergeInventory(IVTR_TYPE.IVTR_NORMAL_PACK));
            Assert.True(RunUntil(() => pack.GetItem(0) != null && pack.GetItem(1) != null));
            Assert.Equal(5001u, pack.GetItem(0).Tid);
            Assert.Equal(9, pack.GetItem(0).Count);
            Assert.Equal(5002u, pack.GetItem(1).Tid);
            Assert.Null(pack.GetItem(4));
            Assert.Null(pack.GetItem(7));
            Assert.Equal(0, role.pack.Find(i => i.tid == 5001).slot);
            Assert.Equal(9, role.pack.Find(i => i.tid == 5001).count);
        }

        [Fact]
        public void HostDeathAndReviveReachTheFsm()
        {
            UEHostPlayer host = EnterWorld();
            Assert.True(RunUntil(() => host.FSM.curState != null));

            UEGSS2CHostDied died = GSWorld.Make<UEGSS2CHostDied>();
            died.idKiller = (1L << 56) | 9;
            died.autoRevive = true;
            Deliver(died);
            Assert.True(host.IsDead());
            Assert.IsType<UEHostStateDead>(host.FSM.curState);
            Assert.Equal(STATE_ID.STATE_DEAD, host.FSM.curState.idState);

            UEC2SCmd.UEGSC2SRessurect(0);
            Assert.True(RunUntil(() => !host.IsDead()));
            Assert.Equal(STATE_ID.STATE_STAND, host.FSM.curState.idState);
        }

        [Fact]
        public void InvaderStateIsNotReadAsPathMove()
        {
            UEHostPlayer host = EnterWorld();
            UEGSS2CPlayerInvaderState state = GSWorld.Make<UEGSS2CPlayerInvaderState>();
            state.who = host.CID;
            state.bState = true;
            Deliver(state);
            Assert.True(host.isInvader());
            Assert.False(host.IsPathMoving());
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
            EnterWorld();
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
        }

        [Fact]
        public void LatticeRedPointLightsMainButtonWhileANodeCanUnlock()
        {
            EnterWorld();
            Assert.True(RunUntil(() => UEGlobal.GetUIMan().GetDialog<DlgMain>() != null));
            Transform button = UEGlobal.GetUIMan().GetDialog<DlgMain>()._openMainButtons.transform;
            Func<bool> lit = () =>
            {
                Transform point = button.Find(DlgButton.RED_POINT_NAME + DlgButton.RedPointType.Red);
                return point != null && point.gameObject.activeSelf;
            };

            HorcruxAtStage1();
            Assert.True(RunUntil(lit, 3000));

            // Node 1 unlocked: node 2 waits for stage 2, node 1's power-up for items.
            UEGlobal.GetHostHorcruxLatticeMan().GetLatticeByHorcruxID(4001);
            LatticeNodeUnlocked(1);
            Assert.True(RunUntil(() => !lit(), 3000));
        }

        [Fact]
        public void SkillCooldownCountsDown()
        {
            EnterWorld();
            int skill = 11;
            UEGSS2CSetCoolDown set = GSWorld.Make<UEGSS2CSetCoolDown>();
            set.idx = UEHostCoolTime.SKILL_CT_START + skill;
            set.cdTime = 1000;
            Deliver(set);

            int max = 0;
            Assert.Equal(1000, UESkill.GetCoolTime(skill, ref max));
            Assert.Equal(1000, max);

            UEGlobal.GetHostUser().Tick(400);
            Assert.Equal(600, UESkill.GetCoolTime(skill, ref max));
            Assert.Equal(0.6, (double)UESkill.GetCoolPercent(skill), 3);

            UEGlobal.GetHostUser().Tick(400);
            UEGlobal.GetHostUser().Tick(400);
            Assert.Equal(0, UESkill.GetCoolTime(skill, ref max));
            Assert.Equal(0.0f, UESkill.GetCoolPercent(skill));
        }
    }
}
