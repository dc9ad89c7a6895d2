using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Network")]
    public class WorldJobTests
    {
        // The screen point where the ground point shows.
        internal static string ScreenOf(Vector3 ground)
        {
            Vector3 p = BelraVex.BelraVexRoot.UECamera.Camera.WorldToScreenPoint(ground);
            return p.x + " " + p.y;
        }

        // In the 2D view a tap on the ground walks the host there on an auto path; the stand-in
        // keeps where he stops.
        [Fact]
        public void TapOnTheGroundWalksTheHostThere()
        {
            Play.InWorld((loop, server, role) =>
            {
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>()._changeViewBtn);
                loop.Execute("frames 30");
                Vector3 dest = host.GetPos() + new Vector3(3, 0, 2);
                dest.y = UECollision.VertRayTraceEnvHeight(dest);
                Assert.Equal(string.Empty, loop.Execute("tap " + ScreenOf(dest)));
                Assert.True(host.IsAutoMoving());
                Assert.True(Play.RunUntil(loop, () => host.FSM.GetCurStateAs_Stand() != null));
                Assert.True(BelraVex.UEMathUtil.MagnitudeH(host.GetPos() - dest) < 0.3f);
                Assert.True(Play.RunUntil(loop, () => Mathf.Abs(role.x - host.GetPos().x) < 0.01f && Mathf.Abs(role.z - host.GetPos().z) < 0.01f));
            });
        }

        // A finger on the joystick pushes the host while it is held; the stand-in keeps where he
        // stops.
        [Fact]
        public void TheJoystickWalksTheHost()
        {
            Play.InWorld((loop, server, role) =>
            {
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                DlgJoystick stick = UIManager.Instance.GetDialog<DlgJoystick>();
                Assert.True(Play.RunUntil(loop, () => stick.IsEnable() && host.GetMoveSpeed() > 0));
                Vector3 start = host.GetPos();
                Vector3 center = DlgRoot.Instance.Camera2D.WorldToScreenPoint(stick._center.position);
                Assert.Equal(string.Empty, loop.Execute("drag " + center.x + " " + center.y + " " + center.x + " " + (center.y + 60) + " 20"));
                Assert.True(BelraVex.UEMathUtil.MagnitudeH(host.GetPos() - start) > 2);
                Assert.NotNull(host.FSM.GetCurStateAs_Stand());
                Assert.True(Play.RunUntil(loop, () => Mathf.Abs(role.x - host.GetPos().x) < 0.01f && Mathf.Abs(role.z - host.GetPos().z) < 0.01f));
            });
        }

        // The wolf near the start, once the host's world has shown it.
        internal static UENPC Wolf(PlayerLoop loop)
        {
            UENPCMan npcs = UEGlobal.GetNPCMan();
            List<uint> wolf = new List<uint> { 8001 };
            Assert.True(Play.RunUntil(loop, () => npcs.FindNearestNPC(wolf, true, true, false) != null && npcs.FindNearestNPC(wolf, true, true, false).IsResReady(BelraVex.UEMODEL_TYPE.ENTITY)));
            return npcs.FindNearestNPC(wolf, true, true, false);
        }

        // A tap on the wolf selects it, and so does the tab key; the target frame shows it.
        [Fact]
        public void TapAndTabSelectTheWolf()
        {
            Play.InWorld((loop, server, role) =>
            {
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                UENPC wolf = Wolf(loop);
                DlgTargetMain frames = UIManager.Instance.GetDialog<DlgTargetMain>();
                Assert.Equal(string.Empty, loop.Execute("tap " + ScreenOf(wolf.GetPos() + Vector3.up)));
                Assert.True(Play.RunUntil(loop, () => host.GetSelTarget() == wolf.NID && frames._normalTarget.IsShow()));
                Assert.Contains(wolf.GetShowName(), loop.Execute("dump"));

                host.UNSelectTarget();
                Assert.True(Play.RunUntil(loop, () => !frames._normalTarget.IsShow()));
                Assert.Equal(string.Empty, loop.Execute("key Tab"));
                Assert.True(Play.RunUntil(loop, () => host.GetSelTarget() == wolf.NID && frames._normalTarget.IsShow()));
            });
        }

        // Fireball on the selected wolf: the host chases it to the skill's range, the skill goes into
        // its cooldown, and the stand-in's damage kills the wolf for its experience.
        [Fact]
        public void FireballChasesAndKillsTheWolf()
        {
            Play.InWorld((server, role) => role.skills[2] = 1, (loop, server, role) =>
            {
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                UENPC wolf = Wolf(loop);
                Assert.Equal(string.Empty, loop.Execute("key Tab"));
                Assert.True(Play.RunUntil(loop, () => host.GetSelTarget() == wolf.NID && host.GetMoveSpeed() > 0));
                DlgButtonSkill fireball = UIManager.Instance.GetDialog<DlgMainSkill>()._btns[1];
                int max = 0;
                Play.Click(loop, fireball);
                Assert.True(Play.RunUntil(loop, () => UESkill.GetCoolTime(2, ref max) > 0));
                Assert.Equal(1500, max);
                Assert.InRange(BelraVex.UEMathUtil.MagnitudeH(wolf.GetPos() - host.GetPos()), 1, 4);
                // Fighting, the host prepares to fight and the fight's music plays.
                Assert.True(Play.RunUntil(loop, () => host.PrepareFighting));
                Assert.Equal((int)MUSIC_DEF.FIGHTING, UEGlobal.GetGame().MusicMan.PlayingMusic.InstID);
                for (int i = 0; i < 5 && !wolf.IsDead(); i++)
                {
                    Play.RunUntil(loop, () => UESkill.GetCoolTime(2, ref max) == 0);
                    Play.Click(loop, fireball);
                    Play.RunUntil(loop, () => wolf.IsDead(), 60);
                }
                Assert.True(wolf.IsDead());
                Assert.True(Play.RunUntil(loop, () => host.ExtProp.exp == 30));
                Assert.Equal(30, role.exp);
            });
        }

        // The host walks to the herb by a tap on the ground; near it he gathers it, and the stand-in
        // puts the herb into his pack.
        [Fact]
        public void TheHerbIsGatheredIntoThePack()
        {
            Play.InWorld((loop, server, role) =>
            {
                UEMatterMine herb = null;
                Assert.True(Play.RunUntil(loop, () => (herb = UEGlobal.GetMatterMan().FindNearestMine(9501)) != null && UEGlobal.GetHostPlayer().GetMoveSpeed() > 0));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>()._changeViewBtn);
                loop.Execute("frames 30");
                Vector3 near = herb.GetPos() + new Vector3(0, 0, 1);
                near.y = UECollision.VertRayTraceEnvHeight(near);
                Assert.Equal(string.Empty, loop.Execute("tap " + ScreenOf(near)));
                UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
                Assert.True(Play.RunUntil(loop, () => pack.GetItem(0) != null && pack.GetItem(0).Tid == 9502, 600));
                Assert.Null(UEGlobal.GetMatterMan().FindNearestMine(9501));
                Assert.Contains(role.pack, i => i.tid == 9502 && i.count == 1);
            });
        }

        // Tab to the wolf if need be, then Fireball on it; the skill goes into its cooldown.
        internal static void CastOnTheWolf(PlayerLoop loop, UENPC wolf)
        {
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            int max = 0;
            Assert.True(Play.RunUntil(loop, () => UESkill.GetCoolTime(2, ref max) == 0));
            if (host.GetSelTarget() != wolf.NID)
            {
                Assert.Equal(string.Empty, loop.Execute("key Tab"));
                Assert.True(Play.RunUntil(loop, () => host.GetSelTarget() == wolf.NID));
            }
            Play.Click(loop, UIManager.Instance.GetDialog<DlgMainSkill>()._btns[1]);
            Assert.True(Play.RunUntil(loop, () => UESkill.GetCoolTime(2, ref max) > 0));
        }

        // Killed by the wolf's blows, the host revives for free once the wait is over, and, killed
        // again, by paying; the revive dialog names the killer and closes.
        [Fact]
        public void KilledByTheWolfTheHostRevivesFreeAndByPaying()
        {
            Play.InWorld((server, role) =>
            {
                role.skills[2] = 1;
                role.hp = 10;
                role.pack.Add(new GSItem { slot = 0, tid = 5001, count = 1 });
            }, (loop, server, role) =>
            {
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                UENPC wolf = Wolf(loop);
                Assert.True(Play.RunUntil(loop, () => host.GetMoveSpeed() > 0));
                CastOnTheWolf(loop, wolf);
                Assert.True(Play.RunUntil(loop, () => host.IsDead() && Play.IsShown<DlgRevive>()));
                DlgRevive revive = UIManager.Instance.GetDialog<DlgRevive>();
                Assert.Contains("Killed by " + wolf.Name, loop.Execute("dump"));
                Assert.False(revive.FreeBtn.IsEnable());
                Assert.True(Play.RunUntil(loop, () => revive.FreeBtn.IsEnable()));
                Play.Click(loop, revive.FreeBtn);
                Assert.True(Play.RunUntil(loop, () => !host.IsDead() && !Play.IsShown<DlgRevive>()));
                Assert.Equal(45, role.hp);

                CastOnTheWolf(loop, wolf);
                Assert.True(Play.RunUntil(loop, () => host.IsDead() && Play.IsShown<DlgRevive>()));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgRevive>().PayBtn);
                Assert.True(Play.RunUntil(loop, () => !host.IsDead() && !Play.IsShown<DlgRevive>()));
                Assert.Equal(150, role.hp);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, UIManager.Instance.GetDialog<DlgMain>().GetComponentInChildren<DlgHostPlayer>()._hpLabel, "150/150")));
                Assert.DoesNotContain(role.pack, i => i.tid == 5001);
            });
        }

        // A second player enters the host's sight; the stand-in answers the lookup of his name, and a
        // tap on him selects him.
        [Fact]
        public void AnotherPlayersNameIsLookedUp()
        {
            Play.InWorld((loop, server, role) =>
            {
                GSRole second = Play.OtherRole(server);
                second.name = "Second";
                second.x = 2;
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), second);
                UEElsePlayer other = null;
                Assert.True(Play.RunUntil(loop, () => (other = UEGlobal.GetElsePlayer(second.id)) != null && other.BaseInfoReady && other.IsResReady(BelraVex.UEMODEL_TYPE.ENTITY)));
                Assert.Equal("Second", other.Name);
                Assert.Equal(string.Empty, loop.Execute("tap " + ScreenOf(other.GetPos() + Vector3.up)));
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPlayer().GetSelTarget() == second.id));
            });
        }
    }
}
