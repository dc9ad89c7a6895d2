/*
 * Highlights this object's child sprites while it is pressed and unhighlights them on release,
 * skipping any sprite that the DlgObject found at Start reports through NoGrayContains.
 */
using UnityEngine;

public class DlgButtonHighlight : MonoBehaviour
{
	private UIBasicSprite[] mWidgets;
	private DlgObject mDlgObj;

	void Start()
	{
		mWidgets = UEMonoTools.GetComponentsInChildren<UIBasicSprite>(gameObject, false, true);
		mDlgObj = UEMonoTools.GetComponent<DlgObject>(gameObject, true);
	}

	private void OnPress(bool isPressed)
	{
		if (enabled)
		{
			SetHighlight(isPressed);
		}
	}

	private void SetHighlight(bool isHighlight)
	{
		if (mWidgets != null && mWidgets.Length > 0)
		{
			for (int i = 0; i < mWidgets.Length; i++)
			{
				// Without a DlgObject, every collected sprite is highlighted.
				if (mDlgObj == null || !mDlgObj.NoGrayContains(mWidgets[i]))
				{
					mWidgets[i].SetHighlight(isHighlight);
				}
			}
		}
	}
}
