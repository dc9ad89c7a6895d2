// Stands in for the game server's operator console: the lines typed on its standard input that
// begin what the client has no request for. `say ROLE TEXT`: the role says a line on the world
// channel.
using System;
using LANRAREL.Common;

public static class GSConsole
{
    // What the line did, or why it did nothing.
    public static string Execute(GSServer server, string line)
    {
        string[] words = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }
        lock (server.Store.SyncRoot)
        {
            switch (words[0])
            {
                case "say":
                    GSRole role = words.Length < 3 ? null : GSLink.FindRole(server.Store, -1, words[1]);
                    if (role == null)
                    {
                        return "say ROLE TEXT: no such role";
                    }
                    GSLink.Relay(server, role, (byte)UENetDef.ChatChannel.WORLD, UEDataUtil.MarshalString(words[2]), new Octets());
                    return "said";
            }
        }
        return "unknown line: " + words[0];
    }
}
