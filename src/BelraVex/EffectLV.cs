namespace BelraVex
{
    /// <summary>
    /// Effect detail, from the preview in dialogs to far-away players.
    /// </summary>
    public enum EffectLV
    {
        PREVIEW,
        LESS,
        LOW,
        NORMAL,
        HIGH,
        NEAR,
        FAR,
    }
}
