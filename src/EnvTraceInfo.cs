using UnityEngine;

/// <summary>
/// A box swept through the scene: from Start along Delta with half size Extent. Fraction is how
/// far of Delta it went before a hit; StartSolid tells it began inside something.
/// </summary>
public class EnvTraceInfo
{
    public Vector3 Start;
    public Vector3 TerStart;
    public Vector3 Delta;
    public Vector3 Extent;
    public uint CheckFlag;
    public float Fraction = 1.0f;
    public bool StartSolid;
}
