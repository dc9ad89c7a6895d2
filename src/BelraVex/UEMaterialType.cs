namespace BelraVex
{
    /// <summary>
    /// Material effects an entity can show.
    /// </summary>
    public enum UEMaterialType
    {
        Fade,
        NoMaterialFade,
        Transparent,
        TransparentOneMinusAlpha,
        Invincible,
        Voilent,
        Gray,
        HighLight,
        Dissolve,
        GoldSilverRank,
        CHILL,
        Shield,
        Immune,
        ReflectDamage,
        Blink,
    }
}
