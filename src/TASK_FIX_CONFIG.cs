/// <summary>
/// A DATA_BASE record holding one array of float task factors.
/// </summary>
public class TASK_FIX_CONFIG : DATA_BASE
{
    public float[] task_factor;
}
