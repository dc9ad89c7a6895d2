// Stands in for the game server's marriages: a couple, engaged or married, and who began its end.
public class GSCouple
{
    public long id { get; set; }
    public long husband { get; set; }
    public long wife { get; set; }
    // UEPlayerDef.MARRIAGE_STATE.
    public sbyte status { get; set; }
    public long remove_eng_sponsor { get; set; }
    public long divorce_sponsor { get; set; }
}
