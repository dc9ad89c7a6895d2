/// <summary>
/// UI data row from an AutoReBornForbid element: InstanceId, floats x, y, z and Distance.
/// </summary>
public class UIDataAutoReBornForbid : UIDataBase
{
    public int InstanceId;
    public float x;
    public float y;
    public float z;
    public float Distance;
}
