/// <summary>
/// The game messages by the ids that UEMsgType gives them.
/// </summary>
public enum GAME_MSG
{
    MSG_EXIT_WORLD = UEMsgType.MSG_EXITGAME,
    MSG_HST_PUSH_MOVE = UEMsgType.MSG_HST_PUSHMOVE,
    MSG_HST_JUMP = UEMsgType.MSG_HST_JUMP,
    MSG_HST_AUTO_SELECT_TARGET = UEMsgType.MSG_HST_AUTOSELECT,
    MSG_HST_TAP = UEMsgType.MSG_HST_TAP,
    MSG_HST_CAST_SKILL = UEMsgType.MSG_CAST_SKILL,
}
