/// <summary>
/// Equipment slot indices: WEAPON 0, RING1 1, RING2 2; EQUIPMENT_SIZE (3) counts them, and INVALID
/// is -1.
/// </summary>
public enum EQUIPMENT_SLOT
{
    INVALID = -1,
    WEAPON = 0,
    RING1,
    RING2,
    EQUIPMENT_SIZE,
}
