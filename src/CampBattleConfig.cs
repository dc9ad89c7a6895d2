/// <summary>
/// Camp battle template with no fields beyond the base id and name.
/// </summary>
public class CampBattleConfig : DATA_BASE
{
}
