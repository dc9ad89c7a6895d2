/// <summary>
/// The equipment slots as the item code counts them: the (right-hand) weapon first, up to the
/// equipment pack's size.
/// </summary>
public enum ITEM_DEF
{
    FORCE_TYPE_WEAPONR = EquipmentSolt.ES_WEAPON,
    FORCE_TYPE_MAX = EquipmentSolt.ES_MAX,
}
