using Player;
using Xunit;

namespace Game.Tests
{
    // The world's fight as the main screen shows it: the exp, the host's HP, the target's name and
    // HP, and the service NPCs.
    [Collection("Network")]
    public class FightJobTests
    {
        // The main screen's exp bar and the menu's exp read the host's exp against his level's need.
        private static void ExpReads(PlayerLoop loop, string percent, string exp)
        {
            DlgExpProgress bar = UIManager.Instance.GetDialog<DlgExpProgress>();
            Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, bar._percentLabel, percent)));
            DlgMainMenu menu = Play.OpenMainMenu(loop);
            Assert.True(Play.Shows(loop, menu._expLabel, exp));
        }

        // A kill pops the exp up; at levels 1, 3 and 5 the bar and the menu read the level's need.
        [Fact]
        public void Exp_AKillPopsItUpAndTheBarReadsTheLevelsNeed()
        {
            Play.InWorld((server, role) => role.skills[2] = 1, (loop, server, role) =>
            {
                UENPC wolf = WorldJobTests.Wolf(loop);
                while (!wolf.IsDead())
                {
                    WorldJobTests.CastOnTheWolf(loop, wolf);
                    Play.RunUntil(loop, () => wolf.IsDead(), 60);
                }
                DlgCommonExp exp = UIManager.Instance.GetDialog<DlgCommonExp>();
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, exp._largeExp._expLabel, "EXP+30")));
                ExpReads(loop, "30%", "30/100");
            });
            Play.InWorld((server, role) => { role.level = 3; role.exp = 175; }, (loop, server, role) => ExpReads(loop, "25%", "175/700"));
            Play.InWorld((server, role) => { role.level = 5; role.exp = 1575; }, (loop, server, role) => ExpReads(loop, "75%", "1575/2100"));
        }
    }
}
