/// <summary>
/// UI data row from an Adventure element, with simple_id and hard_id.
/// </summary>
public class UIDataAdventure : UIDataBase
{
    public int simple_id;
    public int hard_id;
}
