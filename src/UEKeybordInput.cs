using UnityEngine;

/// <summary>
/// Keys for playing on a desktop: the arrow keys push the host like the joystick, space jumps, tab
/// selects the next target.
/// </summary>
public class UEKeybordInput
{
    private bool mPushing;

    public void Tick(uint deltime)
    {
        UEGameRun run = UEGlobal.GetGameRun();
        if (run == null)
            return;
        int x = 0, y = 0;
        if (Input.GetKey(KeyCode.UpArrow)) y += 1;
        if (Input.GetKey(KeyCode.DownArrow)) y -= 1;
        if (Input.GetKey(KeyCode.LeftArrow)) x -= 1;
        if (Input.GetKey(KeyCode.RightArrow)) x += 1;
        bool push = x != 0 || y != 0;
        if (push || mPushing)
        {
            run.PostMessage(UEMsgType.MSG_HST_PUSHMOVE, 0, x * 65536, y * 65536);
        }
        mPushing = push;
        if (Input.GetKeyDown(KeyCode.Space))
        {
            run.PostMessage(UEMsgType.MSG_HST_JUMP, 0);
        }
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            run.PostMessage(UEMsgType.MSG_HST_AUTOSELECT, 0);
        }
    }
}
