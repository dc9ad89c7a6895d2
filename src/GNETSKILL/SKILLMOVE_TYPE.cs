/*
 * Skill move kinds 0 to 3: none, toward target position, target direction or joystick direction.
 */
namespace GNETSKILL
{
    public enum SKILLMOVE_TYPE
    {
        MOVE_NONE = 0,
        MOVE_TO_TARGET_POS = 1,
        MOVE_TO_TARGET_DIR = 2,
        MOVE_TO_JOYSTICK_DIR = 3,
    }
}
