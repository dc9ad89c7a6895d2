/// <summary>
/// Base of all UI data rows; id is each row's key in its table.
/// </summary>
public class UIDataBase
{
    public int id;
}
