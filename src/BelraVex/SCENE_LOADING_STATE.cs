namespace BelraVex
{
    /// <summary>
    /// Steps of a scene switch in the compressed scene manager.
    /// </summary>
    public enum SCENE_LOADING_STATE
    {
        NONE,
        SCENE_BUNDLE_LOADING,
        SCENE_BUNDLE_LOADED,
        SCENE_BUNDLE_CHANGED_LOADING,
        SCENE_BUNDLE_CHANGE_LOADED,
        SCENE_LOADING,
        SCENE_LOADED,
    }
}
