/// <summary>
/// Horcrux UI types; only All, valued 0, is named.
/// </summary>
public enum HorcruxUIType
{
    All = 0,
}
