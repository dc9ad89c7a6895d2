/// <summary>
/// The slots of a player's worn equipment (the equipment pack's slots): the weapon is slot 0;
/// the others are numbered up to ES_MAX and no code names them.
/// </summary>
public enum EquipmentSolt
{
    ES_WEAPON = 0,
    ES_MAX = 16,
}
