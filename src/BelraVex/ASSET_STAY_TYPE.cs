namespace BelraVex
{
    /// <summary>
    /// How long a loaded asset stays cached; a later request may only raise it.
    /// </summary>
    public enum ASSET_STAY_TYPE
    {
        USE_LIFE,
        SCENE_LIEF,
        SCENE_STATIC,
        GAME_LIEF_HIGH_PERFORMANCE,
        GAME_LIFE,
    }
}
