using System;
using System.IO;
using Player;
using Xunit;

namespace Game.Tests
{
    // The login jobs from the start: the stand-in's answers, role creation, reconnect, change line.
    [Collection("Network")]
    public class LoginJobTests
    {
        // Runs the body with the stand-in's console lines (they come from its link threads) kept.
        private static string ConsoleOf(Action body)
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(TextWriter.Synchronized(output));
            try
            {
                body();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void EnterWorld_TheStandInSaysWhichLinkRequestsHaveNoAnswer()
        {
            string output = ConsoleOf(() => Play.InWorld((loop, server, role) => loop.RunFrames(10)));
            Assert.Matches(@"GameServer: \w+ has no answer", output);
        }
    }
}
