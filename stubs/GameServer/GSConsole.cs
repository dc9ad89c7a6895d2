// Stands in for the game server's operator console: the lines typed on its standard input that
// begin what the client has no request for.
using System;

public static class GSConsole
{
    // What the line did, or why it did nothing.
    public static string Execute(GSServer server, string line)
    {
        string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }
        lock (server.Store.SyncRoot)
        {
            switch (words[0])
            {
            }
        }
        return "unknown line: " + words[0];
    }
}
