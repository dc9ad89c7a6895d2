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
        bool asks = words[0] == GSWorld.DUEL || words[0] == GSWorld.HUG;
        if (!asks && words[0] != "engage" && words[0] != "marry")
        {
            return "unknown line: " + words[0];
        }
        if (words.Length != 3)
        {
            return words[0] + " ROLE ROLE";
        }
        // The second role must be in the world.
        lock (server.Store.SyncRoot)
        {
            GSRole asker = server.Store.FindRole(words[1]);
            GSRole asked = server.Store.FindRole(words[2]);
            GSLink link = asked == null ? null : server.FindLink(asked.id);
            if (asker == null || link == null || asker == asked)
            {
                return words[0] + ": no such roles in the world";
            }
            if (!asks)
            {
                return link.ProposedBy(asker, words[0] == "marry");
            }
            link.AskedBy(words[0], asker);
            return words[0] + ": " + asker.name + " asks " + asked.name;
        }
    }
}
