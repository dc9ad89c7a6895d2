/*
 * Integer message IDs grouped by hundreds: the 100s for general game control, the 200s for host
 * player input, the 300s for camera control and the 400s for home furniture placement.
 */
using UnityEngine;

public class UEMsgType
{
    //Hosting Player 
    public const int MSG_ONPENCONSOLE = 100;
    public const int MSG_EXITGAME = 101;
    public const int MSG_SERVERTIME = 102;
    public const int MSG_HST_PUSHMOVE = 200;
    public const int MSG_HST_JUMP = 201;
    public const int MSG_HST_PRESSCANCEL = 202;
    public const int MSG_HST_SEL_TM = 203;
    public const int MSG_HST_AUTOSELECT = 204;
    public const int MSG_HST_ASSIST = 205;
    public const int MSG_HST_NEAREST_NPC = 206;

    /// <summary>
    /// IDs must stay distinct, since equal values cannot be told apart; the 200 range continues
    /// here up to 210.
    /// </summary>
    public const int MSG_HST_SKILLMOVE = 207;
    public const int MSG_HST_CLOSEMENU = 208;
    public const int MSG_HST_TAP = 209;
    public const int MSG_CAST_SKILL = 210;

    //镜头控制
    public const int MSG_CAM_ROTATE = 300;
    public const int MSG_CAM_ZOOMING = 301;
    public const int MSG_CAM_QUICKRECOVER = 302;
    public const int MSG_CAM_PUSH = 303;
    public const int MSG_CAM_HOME_MOVE = 304;

    //家园家具摆放
    public const int MSG_HOME_FURNITURE_SELECT = 400;
    public const int MSG_HOME_FURNITURE_MOVE_STAR = 401;
    public const int MSG_HOME_FURNITURE_MOVING = 402;
    public const int MSG_HOME_FURNITURE_MOVE_END = 403;
}
