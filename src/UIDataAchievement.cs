/// <summary>
/// UI data row from an Achievement element, holding included_achievements text.
/// </summary>
public class UIDataAchievement : UIDataBase
{
    public string included_achievements;
}
