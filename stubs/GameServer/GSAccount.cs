// Stands in for the game server: an account with its password and roles.
using System.Collections.Generic;

public class GSAccount
{
    public string name { get; set; }
    public string password { get; set; }
    public List<GSRole> roles { get; set; } = new List<GSRole>();
}
