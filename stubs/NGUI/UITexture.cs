// Stand-in for NGUI's UITexture: keeps the texture it shows.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    protected Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}
