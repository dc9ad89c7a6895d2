/*
 * Moves the target in a straight line from fromPostion to toPostion as progress goes from 0 to 1,
 * in local or world space depending on isLocal.
 */
using UnityEngine;
using BelraVex;

public class UIChangePosition : UIChangeBase
{
    public Vector3 fromPostion;
    public Vector3 toPostion;
    public bool isLocal = true;

    public override void ChangeTarget(float t)
    {
        if (target != null)
        {
            if (isLocal)
            {
                target.localPosition = Vector3.Lerp(fromPostion, toPostion, t);
            }
            else
            {
                target.position = Vector3.Lerp(fromPostion, toPostion, t);
            }
        }
        else
        {
            UELogMan.LogWarning("target is null !", LoggerFile.LF_DEFAULT);
        }
    }
}
