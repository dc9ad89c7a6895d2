// Stand-in for NGUI's UISprite: keeps its atlas and sprite name.

public class UISprite : UIBasicSprite
{
    protected UIAtlas mAtlas;
    protected string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public UISpriteData GetAtlasSprite()
    {
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }

    public override void MakePixelPerfect()
    {
        UISpriteData sd = GetAtlasSprite();
        if (sd != null)
        {
            // Sets the size to the bare sprite size, unlike NGUI, which also adds the sprite's
            // padding and scales by pixel size.
            SetDimensions(sd.width, sd.height);
        }
    }
}
