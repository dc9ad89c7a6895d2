/*
 * Counts a UILabel's number from fromValue to toValue, writing it into numberFormat where the {0}
 * marker stands. It can also read the shown number back.
 */
using UnityEngine;
public class UIChangeLabelNumber : UIChangeBase
{
    public float fromValue;
    public float toValue = 1f;
    public string numberFormat = "253{0}adf";
    public bool isShowInt = true;
    const string numberFlag = "{0}";
    public override void ChangeTarget(float t)
    {
        UILabel uiLabel = target.GetComponent<UILabel>();
        // Linear interpolation: from 10 to 20 at t 0.55 gives 15.5, which is shown as 15 when
        // isShowInt truncates it.
        float currentNumber = t * (toValue - fromValue) + fromValue;

        if (isShowInt)
        {
            currentNumber = (int)currentNumber;
        }

        uiLabel.text = numberFormat.Replace(numberFlag, currentNumber.ToString());
    }

    public float GetCurrentNumber()
    {
        // Expects numberFormat to hold the marker. The text before and after the marker is
        // stripped from the label and the rest is parsed, giving 0 if parsing fails.
        string[] splitFlag = numberFormat.Split(new string[]{numberFlag}, System.StringSplitOptions.None);
        string preStr = splitFlag[0];
        string afterStr = splitFlag[1];

        UILabel uiLabel = target.GetComponent<UILabel>();
        string currentBigNum = uiLabel.text;

        //去掉前缀 和 后缀
        if (!string.IsNullOrEmpty(preStr))
        {
            currentBigNum = currentBigNum.Replace(preStr, string.Empty);
        }
        if (!string.IsNullOrEmpty(afterStr))
        {
            currentBigNum = currentBigNum.Replace(afterStr, string.Empty);
        }

        float value = 0f;
        if (!float.TryParse(currentBigNum, out value))
        {
            value = 0f;
        }

        return value;
    }
}
