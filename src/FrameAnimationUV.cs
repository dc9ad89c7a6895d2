/*
 * Animates a texture sheet of countX by countY cells on this object's Renderer. The main texture
 * is scaled to one cell, and its offset moves by one cell per frame.
 */
using UnityEngine;

public class FrameAnimationUV : FrameAnimationBase
{
	public int countX = 4;

	public int countY = 2;

	private Vector2[] offsetArray;

	private Renderer mRenderer;

	private void Start()
	{
		mRenderer = GetComponent<Renderer>();
		if (mRenderer != null)
		{
			mRenderer.material.mainTextureScale = new Vector2(1f / (float)countX, 1f / (float)countY);
			offsetArray = new Vector2[countX * countY];
			for (int i = 0; i < offsetArray.Length; i++)
			{
				float x = (float)i / (float)countX;
				// With countX 4 and countY 2, cell 5 gets x = 5/4 = 1.25 and y = -(5-1)/8 = -0.5,
				// which moves it down to the second row.
				float y = (float)(-(i - i % countX)) / (float)(countY * countX);
				offsetArray[i] = new Vector2(x, y);
			}
			Init(offsetArray.Length);
		}
	}

	public override void UpdateFrame(int ainmIndex)
	{
		if (mRenderer != null)
		{
			mRenderer.material.SetTextureOffset("_MainTex", offsetArray[ainmIndex]);
		}
	}
}
