/*
 * On click, asks each enabled UILabel under Target for a URL at the last touch position. It passes
 * the first URL found to the callback set by Init, or passes null when no URL is hit.
 */
using UnityEngine;

public class LinkLabelClick : MonoBehaviour
{
	public delegate void LinkLabelClickDelegate(string url);

	public GameObject Target;

	private LinkLabelClick.LinkLabelClickDelegate mCallback;

	public void Init(LinkLabelClick.LinkLabelClickDelegate callback)
	{
		mCallback = callback;
	}

	private void OnClick()
	{
		// Target has to be set before any click arrives.
		UILabel[] componentsInChildren = Target.GetComponentsInChildren<UILabel>();
		if (componentsInChildren != null)
		{
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				if (componentsInChildren[i].enabled)
				{
					string urlAtPosition = componentsInChildren[i].GetUrlAtPosition(UICamera.lastWorldPosition);
					if (!string.IsNullOrEmpty(urlAtPosition) && mCallback != null)
					{
						mCallback(urlAtPosition);
						return;
					}
				}
			}
		}
		if (mCallback != null)
		{
			mCallback(null);
		}
	}
}
