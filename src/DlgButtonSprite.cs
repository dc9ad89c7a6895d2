/*
 * Swaps TargetSprite to SpriteName while pressed and back to the name recorded at Start on
 * release; presses are ignored when there is no target sprite or no replacement name.
 */
using UnityEngine;

public class DlgButtonSprite : MonoBehaviour
{
	public UISprite TargetSprite;
	public string SpriteName;

	private string mOrgSpriteName;

	private void Start()
	{
		if (TargetSprite == null)
		{
			TargetSprite = GetComponent<UISprite>();
		}
		if (TargetSprite != null)
		{
			mOrgSpriteName = TargetSprite.spriteName;
		}
	}

	private void OnPress(bool isPressed)
	{
		if (TargetSprite == null || string.IsNullOrEmpty(SpriteName))
		{
			return;
		}
		if (enabled)
		{
			TargetSprite.spriteName = (!isPressed) ? mOrgSpriteName : SpriteName;
		}
	}
}
