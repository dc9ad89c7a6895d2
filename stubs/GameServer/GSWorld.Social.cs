// Stands in for the game server's world: what the social part gives a role in the world.
public partial class GSWorld
{
    // An item given to the role (a mail's attachment) goes into his pack, and he is told.
    public void GiveItem(int tid, int count)
    {
        AddItem(tid, count);
        SendPack();
    }
}
