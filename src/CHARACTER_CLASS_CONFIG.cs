/// <summary>
/// Class template adding only qte_enter_skill_id to the base id and name.
/// </summary>
public class CHARACTER_CLASS_CONFIG : DATA_BASE
{
    public int qte_enter_skill_id;
}
