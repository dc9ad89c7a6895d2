/*
 * Drives a widget's alpha from the 0 to 1 progress value that UIChangeBase computes.
 */
using UnityEngine;
using BelraVex;
public class UIChangeAlpha : UIChangeBase
{
    UIWidget mWidget;

    public override void ChangeTarget(float alpha)
    {
        if (target != null)
        {
            // The widget is looked up, or added, on the first call and then cached; with no target
            // the call does nothing.
            if (mWidget == null)
            {
                mWidget = UEMonoTools.GetOrAddComponent<UIWidget>(target.gameObject);
            }
            if (mWidget == null)
            {
                UELogMan.LogWarning("no widget !!!", LoggerFile.LF_DEFAULT);
                return;
            }

            mWidget.alpha = alpha;
        }
    }
}
