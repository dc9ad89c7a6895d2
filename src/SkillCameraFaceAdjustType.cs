/// <summary>
/// Five camera adjust kinds with fixed values 0 to 4, with NONE as 0.
/// </summary>
public enum SkillCameraFaceAdjustType
{
    NONE = 0,
    NEAR_CAM_DISTANCE = 1,
    FAR_CAM_DISTANCE = 2,
    CAM_ANIMATION = 3,
    RESERVED = 4,
}
