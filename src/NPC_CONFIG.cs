/// <summary>
/// A service NPC's template: what a monster template holds for the NPC's looks and selection, for
/// an NPC that the host talks to.
/// </summary>
public class NPC_CONFIG : MONSTER_CONFIG
{
}
