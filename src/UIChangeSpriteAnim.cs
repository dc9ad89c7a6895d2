/*
 * Animates a UISprite by setting its spriteName from _animSpriteNames on each frame, using this
 * object's own UISprite when none is assigned. Reset runs Init again, so a changed name list takes
 * effect.
 */
using BelraVex;
using UnityEngine;

public class UIChangeSpriteAnim : FrameAnimationBase
{
	public UISprite _animSprite;

	public string[] _animSpriteNames;

	private void Start()
	{
		if (_animSprite == null)
		{
			_animSprite = base.gameObject.GetComponent<UISprite>();
		}
		Reset();
	}

	public void Reset()
	{
		Init(_animSpriteNames.Length);
	}

	public override void UpdateFrame(int ainmIndex)
	{
		if (ainmIndex >= 0 && ainmIndex < _animSpriteNames.Length)
		{
			_animSprite.spriteName = _animSpriteNames[ainmIndex];
		}
		else
		{
			UELogMan.LogError("ainmIndex == " + ainmIndex + "," + CommonUtility.ConvertListToString(_animSpriteNames), LoggerFile.LF_DEFAULT);
		}
	}
}
