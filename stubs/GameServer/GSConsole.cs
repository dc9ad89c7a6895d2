// Stands in for the game server's operator console: the lines typed on its standard input that
// begin what the client has no request for: `engage ROLE ROLE` proposes an engagement from the
// first role to the second, `marry ROLE ROLE` the wedding of an engaged couple, `duel ROLE ROLE` and
// `hug ROLE ROLE` the first role's asking the second.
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
                case "engage":
                case "marry":
                    if (words.Length != 3)
                    {
                        return words[0] + " ROLE ROLE";
                    }
                    return GSLink.Propose(server, words[1], words[2], words[0] == "marry");
                case "duel":
                case "hug":
                    return GSWorld.Execute(server, line);
            }
        }
        return "unknown line: " + words[0];
    }
}
