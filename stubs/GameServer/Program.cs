// Stands in for the game server: `GameServer [port] [state file]`; the port may also come from
// the GAMESERVER_PORT setting (environment), else 29000; the state file defaults to accounts.json
// beside the program; the game's templates come from Resources/Data/elements.xml above it (or the
// GAMESERVER_DATA setting). Its input takes the console's lines (GSConsole) until `quit`.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        int port = 29000;
        string setting = Environment.GetEnvironmentVariable("GAMESERVER_PORT");
        if (args.Length > 0)
        {
            port = int.Parse(args[0]);
        }
        else if (!string.IsNullOrEmpty(setting))
        {
            port = int.Parse(setting);
        }
        string state = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "accounts.json");
        GSServer server = new GSServer(state);
        port = server.Start(port);
        Console.WriteLine("GameServer listening on 127.0.0.1:" + port);
        // Runs until its input says quit, or until it is stopped when it has no input.
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(GSConsole.Execute(server, line));
        }
        if (line == null)
        {
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
        server.Stop();
        return 0;
    }
}
