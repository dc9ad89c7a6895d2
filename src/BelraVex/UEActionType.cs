/*
 * Kinds of action step; each concrete UEActionComponent class names one through UEActionTypeName.
 */
namespace BelraVex
{
    /// <summary>
    /// Kinds of action components.
    /// </summary>
    public enum UEActionType
    {
        AnimationQueue,
        AttachVisible,
        AttachHoming,
        AttackAction,
        ActorEffect,
        SceneEffect,
        CameraShake,
        CameraCurve,
        ActionSound,
        StartOpration,
    }
}
