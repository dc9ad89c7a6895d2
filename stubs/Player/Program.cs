// Stand-in for the Unity player: runs the game and reads the screen and touch commands on standard input.
using System;

namespace Player
{
    public class Program
    {
        // Frames run at start, enough for the login instance to load and the login dialog to open.
        const int START_FRAMES = 60;

        public static int Main(string[] args)
        {
            PlayerLoop loop = new PlayerLoop();
            loop.Start();
            loop.RunFrames(START_FRAMES);

            string line;
            while (!loop.Quit && (line = Console.ReadLine()) != null)
            {
                string output = loop.Execute(line);
                if (output.Length > 0)
                    Console.Write(output.EndsWith("\n") ? output : output + "\n");
                Console.Out.Flush();
            }

            if (!loop.Quit)
                loop.Execute("quit");
            return 0;
        }
    }
}
