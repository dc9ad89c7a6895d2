
/// <summary>
/// Declares a UEGSCmd subtype that adds no fields and overrides nothing.
/// </summary>
public class UEGSS2CApocalypseMazeInfo : UEGSCmd
{
}
