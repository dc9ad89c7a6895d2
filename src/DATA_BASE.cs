/// <summary>
/// Base of every template: its id within its id space, and its name.
/// </summary>
public class DATA_BASE
{
    public uint id;
    public string name;
}
