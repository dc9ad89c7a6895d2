using System;
using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The world's fight as the main screen shows it: the exp, the host's HP, the target's name and
    // HP, and the service NPCs.
    [Collection("Network")]
    public class FightJobTests
    {
        // The main screen's exp bar and the menu's exp read the host's exp against his level's need.
        internal static void ExpReads(PlayerLoop loop, string percent, string exp)
        {
            DlgExpProgress bar = UIManager.Instance.GetDialog<DlgExpProgress>();
            Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, bar._percentLabel, percent)));
            DlgMainMenu menu = Play.OpenMainMenu(loop);
            Assert.True(Play.Shows(loop, menu._expLabel, exp));
        }

        // A warrior's Slash kills the wolf and its kill pops the exp up; the bar and the menu read
        // the level's need.
        [Fact]
        public void Exp_AKillPopsItUpAndTheBarReadsTheLevelsNeed()
        {
            Play.InWorld((server, role) => { role.prof = 0; role.skills[1] = 1; }, (loop, server, role) =>
            {
                UENPC wolf = WorldJobTests.Wolf(loop);
                Assert.Equal(string.Empty, loop.Execute("key Tab"));
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPlayer().GetSelTarget() == wolf.NID));
                DlgCommonExp exp = null;
                Func<bool> popped = () => (exp = UIManager.Instance.GetDialog<DlgCommonExp>()) != null && Play.Shows(loop, exp._largeExp._expLabel, "EXP+30");
                int max = 0;
                for (int i = 0; i < 5 && !popped(); i++)
                {
                    Play.RunUntil(loop, () => UESkill.GetCoolTime(1, ref max) == 0);
                    Play.Click(loop, UIManager.Instance.GetDialog<DlgMainSkill>()._btns[1]);
                    Play.RunUntil(loop, popped, 60);
                }
                Assert.True(popped());
                ExpReads(loop, "30%", "30/100");
            });
        }
    
        private static DlgHostPlayer HostFrame()
        {
            return UIManager.Instance.GetDialog<DlgMain>().GetComponentInChildren<DlgHostPlayer>();
        }

        // The host comes in with the HP that the stand-in keeps and his profession's MP; the wolf's
        // blow changes the HP there and on his frame.
        [Fact]
        public void HostFrame_ShowsTheKeptHpAfterLoginAndAHit()
        {
            Play.InWorld((server, role) => { role.skills[2] = 1; role.hp = 60; }, (loop, server, role) =>
            {
                DlgHostPlayer frame = HostFrame();
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, frame._hpLabel, "60/150")));
                Assert.Equal("120/120", frame._mpLabel.text);
                UENPC wolf = WorldJobTests.Wolf(loop);
                WorldJobTests.CastOnTheWolf(loop, wolf);
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, frame._hpLabel, "10/150")));
                Assert.Equal(10, role.hp);
            });
        }

        // The target frame names the selected wolf and its HP bar falls with each blow.
        [Fact]
        public void TargetFrame_NamesTheWolfAndItsHpFalls()
        {
            Play.InWorld((server, role) => role.skills[2] = 1, (loop, server, role) =>
            {
                UENPC wolf = WorldJobTests.Wolf(loop);
                DlgTarget target = UIManager.Instance.GetDialog<DlgTargetMain>()._normalTarget;
                Assert.Equal(string.Empty, loop.Execute("key Tab"));
                Assert.True(Play.RunUntil(loop, () => target.IsShow() && Play.Shows(loop, target._nameLabel, "Wolf")));
                Assert.Equal(1f, target._hpBar._progress.value);
                WorldJobTests.CastOnTheWolf(loop, wolf);
                Assert.True(Play.RunUntil(loop, () => Mathf.Abs(target._hpBar._progress.value - 20f / 30f) < 0.001f));
                WorldJobTests.CastOnTheWolf(loop, wolf);
                Assert.True(Play.RunUntil(loop, () => Mathf.Abs(target._hpBar._progress.value - 10f / 30f) < 0.001f));
            });
        }

        // A tap on the Elder, a service NPC, selects him; the target frame names him.
        [Fact]
        public void ATapSelectsTheElder()
        {
            Play.InWorld((loop, server, role) =>
            {
                UENPCMan npcs = UEGlobal.GetNPCMan();
                List<uint> elderTid = new List<uint> { 8101 };
                UENPC elder = null;
                Assert.True(Play.RunUntil(loop, () => (elder = npcs.FindNearestNPC(elderTid, false, false, true)) != null && elder.IsResReady(BelraVex.UEMODEL_TYPE.ENTITY)));
                Assert.Equal(string.Empty, loop.Execute("tap " + WorldJobTests.ScreenOf(elder.GetPos() + Vector3.up)));
                DlgTarget target = UIManager.Instance.GetDialog<DlgTargetMain>()._normalTarget;
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPlayer().GetSelTarget() == elder.NID && Play.Shows(loop, target._nameLabel, "Elder")));
            });
        }
}
}
