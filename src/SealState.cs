/// <summary>
/// The host's sealed states (bits of its state mask): sealed (no skills), and barred from
/// attacking; either puts the host in the controlled state.
/// </summary>
public enum SealState : uint
{
    ST_SEAL = 1u << 14,
    ST_FORBAD_ATK = 1u << 15,
}
