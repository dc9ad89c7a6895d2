// Another player's fight value by its parts, as the host's own comes.
public class UEGSS2CSendDetailFightValue : UEGSS2CPlayerFightValue
{
}
