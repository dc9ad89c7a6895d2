/// <summary>
/// An empty class with no fields or methods, so its instances carry no data.
/// </summary>
public class SkillBuffRequire
{
}
