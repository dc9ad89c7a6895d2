/// <summary>
/// Holds one wing entry's state, id, name, UI data and active flags; isTimeActive starts false.
/// </summary>
public class WingCell
{
    public WING_STATE state;
    public int wingID;
    public string name;
    public bool isActive;

    public UIDataWing uiData;
    public bool isTimeActive;

    public WingCell()
    {
        isTimeActive = false;
    }
}
