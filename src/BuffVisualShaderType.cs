/// <summary>
/// Shader modes for a buff visual: NONE (0) or TRANSPARENT (1).
/// </summary>
public enum BuffVisualShaderType
{
    NONE = 0,
    TRANSPARENT,
}
