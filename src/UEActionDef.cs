using System.Collections.Generic;

/// <summary>
/// The names the profiler shows for the action layers and animation layers (by the layers'
/// enum names).
/// </summary>
public static class UEActionDef
{
    public static readonly Dictionary<string, string> ActionLayerType = new Dictionary<string, string>
    {
        { "STANDBY_LAYER", "standby" },
        { "MOVE_LAYER", "move" },
        { "SKILL_LAYER", "skill" },
        { "DEATH_LAYER", "death" },
    };

    public static readonly Dictionary<string, string> AnimationLayerType = new Dictionary<string, string>
    {
        { "STANDBY_LAYER", "standby" },
        { "MOVE_LAYER", "move" },
        { "SKILL_LAYER", "skill" },
        { "DEATH_LAYER", "death" },
    };
}
